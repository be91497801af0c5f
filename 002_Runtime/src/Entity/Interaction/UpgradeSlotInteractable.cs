using Runtime.Entity.Buildings;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Interaction
{
 
    /// <summary>
    /// Interactable for a building's upgrade slot. Its type is always the enum's default value.
    /// </summary>
    public class UpgradeSlotInteractable : MonoBehaviour, IInteractable
    {
        public BaseHqBuildingMono rootHqBuilding;

        public Enums.InteractableType interactableType => default;
        public bool disableInteraction { get; set; }


        public GameObject GetGameObject()
        {
            // Always returns null.
            return null;
        }

        private void AutoFind()
        {
        }


        public void Validate()
        {
        }
    }
}
