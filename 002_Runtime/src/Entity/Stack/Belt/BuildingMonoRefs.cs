using UnityEngine;

namespace Runtime.Entity.Stack.Belt
{
    /// <summary>
    /// Scene parts of a currency building: its expandable model and that model's fill slider.
    /// </summary>
    public class BuildingMonoRefs
    {
        public ExpandableBuildingMono ExpandableBuildingMono = new ExpandableBuildingMono();
    }

    public class ExpandableBuildingMono
    {
        public EnergyLoadingSlider EnergyLoadingSlider;
    }

    public class EnergyLoadingSlider : MonoBehaviour
    {
        public float fill;

        public void UpdateSlider(int amount, int maxAmount) => fill = maxAmount > 0 ? (float)amount / maxAmount : 0f;
    }
}
