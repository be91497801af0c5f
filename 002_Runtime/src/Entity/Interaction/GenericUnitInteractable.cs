/*
 * Makes a collider an interactable for a unit. The type comes from the inspector, and
 * GetGameObject returns the root unit's object. AutoFind takes that unit from the nearest parent
 * BaseUnitMono when none is assigned.
 */
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Interaction
{
    [RequireComponent(typeof(Collider))]
    public class GenericUnitInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private BaseUnitMono rootUnit;

        [SerializeField] private Enums.InteractableType _interactableType;

        public Enums.InteractableType interactableType => _interactableType;
        public bool disableInteraction { get; set; }

        public GameObject GetGameObject()
        {
            return rootUnit.gameObject;
        }

        private void AutoFind()
        {
            if (rootUnit == null) rootUnit = GetComponentInParent<BaseUnitMono>();
        }
    }
}
