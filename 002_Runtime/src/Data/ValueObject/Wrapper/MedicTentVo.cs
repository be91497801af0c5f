using System;
using System.Collections.Generic;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// HQ building that tracks wounded soldiers.
    /// </summary>
    [Serializable]
    public class MedicTentVo : HqBuildingVo
    {
        /// <summary>
        /// Not serialized, so it must be assigned before hasWoundedSoldiers is read.
        /// </summary>
        [NonSerialized]
        public List<string> woundedSoldierList;
        
        public int maxWoundSoldierCount;

        public bool hasWoundedSoldiers => woundedSoldierList.Count > 0;
    }
}
