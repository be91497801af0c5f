using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Interaction
{
    /// <summary>
    /// Anything the player can interact with, tagged by InteractableType.
    /// </summary>
    public interface IInteractable
    {
        InteractableType interactableType { get; }
        bool disableInteraction { get; set; }
        GameObject GetGameObject();

        /// <summary>
        /// The entity the interactable belongs to, null when its object has none.
        /// </summary>
        Runtime.Entity.BaseEntityMono BaseInteractableMono => GetGameObject() ? GetGameObject().GetComponent<Runtime.Entity.BaseEntityMono>() : null;
    }
}
