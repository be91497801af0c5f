/*
 * Building with no behaviour of its own: its value object sits in a serialized field, which the
 * base SetVo overwrites through the protected setter before OnUnitVoSet runs.
 */
using System;
using Runtime.Data.ValueObject;
using Runtime.Entity.Animations;
using Runtime.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Runtime.Entity.Buildings
{
    public class BasicBuilding : BaseHqBuildingMono
    {
        [SerializeField] public HqBuildingVo _hqBuildingVo;
        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }
    }
}
