/*
 * Copies an enemy placement into a unit vo: the pool key, the override level as unit level, and
 * local position and rotation into the cached fields.
 */
using Runtime.Data.ValueObject;

namespace Runtime.Extensions
{
    public static class UnitVoExt
    {
        public static void ApplyPlacementData(this UnitVo unitVo, EnemyPlacement enemyPlacement)
        {
            unitVo.poolKey = enemyPlacement.enemyPoolKey;
            unitVo.unitStatsVo.unitLevel = enemyPlacement.overrideUnitLevel;
            unitVo.cachedPosition = enemyPlacement.localPosition;
            unitVo.cachedRotation = enemyPlacement.localRotation;
        }
    }
}
