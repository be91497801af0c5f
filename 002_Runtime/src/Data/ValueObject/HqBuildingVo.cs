using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class HqBuildingVo : CurrencyHolderBuildingVo
    {
        public int orderInHq;
        public BuildingStatsVo buildingStatsVo;
        [NonSerialized] public bool isUpgradeSlotVisible;
        [HideInInspector] public Dictionary<string, object> customDataHolders;

        /// <summary>
        /// Keyed by the runtime type's full name, so one value per type; binding the same type
        /// again overwrites. Throws if the dictionary is null.
        /// </summary>
        public void BindData(object customData)
        {
            customDataHolders[customData.GetType().ToString()] = customData;
        }

        /// <summary>
        /// Returns true whenever the key exists, even if the stored value is not a T, in which case
        /// result is null.
        /// </summary>
        public bool TryToGetData<T>(out T result) where T : class
        {
            if (customDataHolders.TryGetValue(typeof(T).ToString(), out var val))
            {
                result = val as T;
                return true;
            }

            result = default;

            return false;
        }
    }
}
