/*
 * Saved data for a building that stacks units of one type up to a level-dependent maximum.
 */
using System;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class UnitStackBuildingVo : HqBuildingVo
    {
        public UnitType unitType;
        
        public int[] maxUnitCountLevels;

        /// <summary>
        /// Units standing in the stack now; runtime only.
        /// </summary>
        [NonSerialized] public int currentCount;

        public int GetUnitCountLevelClamped()
        {
            // Levels past the end reuse the last maximum; level 3 with 2 entries reads index 1.
            return maxUnitCountLevels[Mathf.Clamp(buildingStatsVo.buildingLevel, 0, maxUnitCountLevels.Length-1)];
        }

    }
}
