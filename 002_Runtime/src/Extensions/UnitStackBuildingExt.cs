/*
 * Reads a unit-stacking building's maximum unit count from its vo's level-clamped count; Obsolete
 * makes calls warn at compile time.
 */
using System;
using Runtime.Entity.Buildings;

namespace Runtime.Extensions
{
    public static class UnitStackBuildingExt
    {
        [Obsolete]
        public static int GetMaxUnitCount(this UnitStackingHqBuildingMono unitStackingHqBuildingMono)
        {
            return unitStackingHqBuildingMono.unitStackBuildingVo.GetUnitCountLevelClamped();
        }
    }
}
