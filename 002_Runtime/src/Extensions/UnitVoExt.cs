using Runtime.Data.ValueObject;

namespace Runtime.Extensions
{
    public static class UnitVoExt
    {
        /// <summary>
        /// Copies type, level, position and rotation from the placement data; no other fields are
        /// touched.
        /// </summary>
        public static void ApplyPlacementData(this UnitVo unitVo, EnemyPlacement enemyPlacement)
        {
            unitVo.UnitType = enemyPlacement.UnitType;
            unitVo.Level = enemyPlacement.Level;
            unitVo.CenterPosition = enemyPlacement.Position;
            unitVo.InitialAngleEuler = enemyPlacement.AngleEuler;
        }
    }
}
