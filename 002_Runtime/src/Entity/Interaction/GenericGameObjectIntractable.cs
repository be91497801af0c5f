using UnityEngine;

namespace Runtime.Entity.Interaction
{
    /// <summary>
    /// Interactable for any object. The referenced object is serialized, but GetGameObject never
    /// returns it.
    /// </summary>
    public class GenericGameObjectIntractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private Enums.InteractableType _interactableType;
        [SerializeField] private GameObject referencedGameObject;

        public Enums.InteractableType interactableType => _interactableType;
        public bool disableInteraction { get; set; }

        public GameObject GetGameObject()
        {
            // Always returns null, whatever referencedGameObject is set to.
            return null;
        }
    }
}
