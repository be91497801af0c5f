/*
 * HQ building data extended with an array of maximum capacities.
 */
using System;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class StorageHqBuildingVo : HqBuildingVo
    {
        public int[] maxCapacity;
    }
}
