using System;
using System.Collections.Generic;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// A group of soldiers sharing a center point.
    /// </summary>
    [Serializable]
    public struct UnitClusterVo
    {
        public int            clusterId;
        public Vector3        clusterCenter;
        public List<BaseUnitMono> soliders;
            
        public bool doesHaveAnyAliveSoldiers =>  soliders.Count > 0;
        /// <summary>
        /// A clusterId of -1, or no soldier list (the default value), marks a cluster that is not valid.
        /// </summary>
        public bool isValid                  => clusterId != -1 && soliders != null;
    }
}
