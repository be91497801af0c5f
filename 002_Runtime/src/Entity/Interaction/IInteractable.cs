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
    }
}
