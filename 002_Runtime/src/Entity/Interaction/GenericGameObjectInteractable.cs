/*
 * A component implementing IInteractable whose type and target object are both set in the
 * inspector. disableInteraction is a plain flag that other code reads and writes.
 */
using UnityEngine;

namespace Runtime.Entity.Interaction
{
    /// <summary>
    /// Interactable for any object; GetGameObject returns the referenced object.
    /// </summary>
    public class GenericGameObjectInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private Enums.InteractableType _interactableType;
        [SerializeField] private GameObject referencedGameObject;

        public Enums.InteractableType interactableType => _interactableType;
        public bool disableInteraction { get; set; }

        public GameObject GetGameObject()
        {
            // Returns exactly what was assigned, which may be this object, another one, or null
            // when left empty.
            return referencedGameObject;
        }
    }
}
