using Runtime.Data.ValueObject;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// A building that holds currency the player can take, such as the dispenser.
    /// </summary>
    public class CurrencyHolderBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private HqBuildingVo _hqBuildingVo;

        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }

        public CurrencyHolderBuildingVo CurrencyHolderBuildingVo => _hqBuildingVo;
    }
}
