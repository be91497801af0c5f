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
        /// Not serialized: each tent starts with no wounded soldiers.
        /// </summary>
        [NonSerialized]
        public List<string> woundedSoldierList = new List<string>();
        
        public int maxWoundSoldierCount;

        public bool hasWoundedSoldiers => woundedSoldierList.Count > 0;
    }
}
