/*
 * Reports itself as an upgrade-area interactable and hands out the owning HQ building's GameObject
 * instead of its own. Validate fills a missing building reference from the parents.
 */
using Runtime.Entity.Buildings;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Interaction
{
 
    /// <summary>
    /// Interactable for a building's upgrade slot.
    /// </summary>
    public class UpgradeSlotInteractable : MonoBehaviour, IInteractable
    {
        public BaseHqBuildingMono rootHqBuilding;

        /// <summary>
        /// The type is fixed in code for every instance rather than chosen per object.
        /// </summary>
        public Enums.InteractableType interactableType => InteractableType.UPGRADE_AREA;
        public bool disableInteraction { get; set; }


        public GameObject GetGameObject()
        {
            return rootHqBuilding.gameObject;
        }

        private void AutoFind()
        {
            if (rootHqBuilding == null) rootHqBuilding = GetComponentInParent<BaseHqBuildingMono>();
        }


        public void Validate()
        {
            AutoFind();
        }
    }
}
