/*
 * Makes a collider an interactable whose type is set in the inspector. It reports the parent HQ
 * building's GameObject rather than its own. AutoFind fills an empty building reference from the
 * nearest parent BaseHqBuildingMono.
 */
using Runtime.Entity.Buildings;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Interaction
{
    [RequireComponent(typeof(Collider))]
    public class GenericBuildingInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private BaseHqBuildingMono rootHqBuilding;

        [SerializeField] private InteractableType _interactableType;

        public InteractableType interactableType => _interactableType;
        public bool disableInteraction { get; set; }

        public GameObject GetGameObject()
        {
            return rootHqBuilding.gameObject;
        }

        private void AutoFind()
        {
            if (rootHqBuilding == null) rootHqBuilding = GetComponentInParent<BaseHqBuildingMono>();
        }
    }
}
