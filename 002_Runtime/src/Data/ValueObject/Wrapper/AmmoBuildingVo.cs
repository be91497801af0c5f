using System;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// Currency and ammo counts are saved; pendingCount resets on load.
    /// </summary>
    [Serializable]
    public class AmmoBuildingVo : HqBuildingVo
    {
        public int buildingCurrency;
        public int buildingAmmoCount;
        /// <summary>
        /// Amount produced per batch, shown on the produced item.
        /// </summary>
        public int batchValue;

        /// <summary>
        /// Will not be serialized as it's supposed to be in items persistent state instead of base game entity
        /// </summary>
        [NonSerialized] public int pendingCount;
    }
}
