using System;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// Building that holds units of one type.
    /// </summary>
    [Serializable]
    public class UnitStackBuildingVo : HqBuildingVo
    {
        public UnitType unitType;
        
        public int[] maxUnitCountLevels;

        /// <summary>
        /// Maximum unit count for the building level. Levels past the end of the array reuse the
        /// last entry.
        /// </summary>
        public int GetUnitCountLevelClamped()
        {
            return maxUnitCountLevels[Mathf.Clamp(level, 0, maxUnitCountLevels.Length-1)];
        }

    }
}
