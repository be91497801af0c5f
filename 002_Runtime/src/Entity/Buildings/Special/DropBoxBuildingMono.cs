using Runtime.Data.ValueObject;
using Runtime.Entity.Specials;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Buildings.Special
{
    /// <summary>
    /// Building whose visual is a drop box that can be dropped and opened, with a currency stacker
    /// for what it holds.
    /// </summary>
    public class DropBoxBuildingMono : BaseBuildingMono
    {
        // Fields
        [SerializeField] [FormerlySerializedAs(oldName:"a")] // 0x8D021C
        private DropBoxBuildingVo _dropBoxBuildingVo; // 0x70
        /// <summary>
        /// Plays the drop and open animations; hasDropBoxAnimationCompleted reports whether they
        /// have finished.
        /// </summary>
        [SerializeField] private DropBox dropBoxAnimation; // 0x78
        /// <summary>
        /// Stacker for the currency this box holds.
        /// </summary>
        public CurrencyStacker.BaseCurrencyStacker baseBaseCurrencyStacker; // 0x80

        // Properties
        public bool hasDropBoxAnimationCompleted => dropBoxAnimation.hasCompletedDropAnimation; // 0x20C7BC8
        public DropBoxBuildingVo dropBoxBuildingVo => _dropBoxBuildingVo; // 0x20C7BE4
        /// <summary>
        /// Overridden so the base building logic sees the drop box value object as its entity data.
        /// </summary>
        public override BaseGameEntityVo baseGameEntityVo => _dropBoxBuildingVo; // 0x20C7BEC

        // Methods

        // RVA: 0x20C7BF4 Offset: 0x20C7BF4 VA: 0x20C7BF4
        private void OnEnable() => ResetDropBox();

        // RVA: 0x20C7C54 Offset: 0x20C7C54 VA: 0x20C7C54 Slot: 20
        public override void OnReturnFromPool() => ResetDropBox();

        // RVA: 0x20C7C80 Offset: 0x20C7C80 VA: 0x20C7C80 Slot: 9
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            _dropBoxBuildingVo = (DropBoxBuildingVo)baseGameEntityVo;
            // A new box comes down where it is placed; it lands at once.
            if (!_dropBoxBuildingVo.hasDropped) PlayDropAnimation();
            MakeDropped();
            if (_dropBoxBuildingVo.hasOpened) MakeOpen();
        }

        // RVA: 0x20C7DF8 Offset: 0x20C7DF8 VA: 0x20C7DF8
        public void ResetDropBox() => dropBoxAnimation.ResetAnimation();

        // RVA: 0x20C7DC0 Offset: 0x20C7DC0 VA: 0x20C7DC0
        public void MakeDropped()
        {
            _dropBoxBuildingVo.hasDropped = true;
            dropBoxAnimation.MakeDropped();
        }

        // RVA: 0x20C7DDC Offset: 0x20C7DDC VA: 0x20C7DDC
        public void MakeOpen()
        {
            _dropBoxBuildingVo.hasOpened = true;
            dropBoxAnimation.MakeOpen();
        }

        // RVA: 0x20C7E14 Offset: 0x20C7E14 VA: 0x20C7E14
        public void PlayDropAnimation() => dropBoxAnimation.DropAnimation();

        // RVA: 0x20C7E54 Offset: 0x20C7E54 VA: 0x20C7E54
        public void PlayOpenAnimation() => dropBoxAnimation.OpenCrateAnim();
    }
}
