/*
 * Entity data with a building type added; everything else is inherited.
 */
using System;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class BuildingVo : BaseGameEntityVo
    {
        public BuildingType buildingType;
    }
}
