/*
 * Building whose value object is a private serialized field, replaced through SetVo, and which
 * exposes two transforms, greyPoint and yellowPoint.
 */
using Runtime.Data.ValueObject;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class ExchangedHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private HqBuildingVo _hqBuildingVo;
        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }
        public Transform greyPoint, yellowPoint;
    }
}
