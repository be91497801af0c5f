/*
 * Serializable pair of a BuildingType and an int increment amount.
 */
using System;
using Runtime.Enums;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct BuildingUpgradeConfig
    {
        public BuildingType buildingType;
        public int incrementAmount;
    }
}
