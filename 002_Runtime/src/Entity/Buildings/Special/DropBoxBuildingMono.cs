/*
 * Links a drop box building's saved data to its DropBox animation. Assigned data marks the box
 * dropped and, if it was already opened, shows it open. The animation is reset whenever the object
 * is enabled or returns from the pool.
 */
using Runtime.Data.ValueObject;
using Runtime.Entity.Specials;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Buildings.Special
{
    public class DropBoxBuildingMono : BaseBuildingMono
    {
        /// <summary>
        /// Lets Unity load values serialized under the field name given in the attribute.
        /// </summary>
        [SerializeField] [FormerlySerializedAs(oldName:"a")]
        private DropBoxBuildingVo _dropBoxBuildingVo;
        [SerializeField] private DropBox dropBoxAnimation;
        public CurrencyStacker.BaseCurrencyStacker baseBaseCurrencyStacker;

        public bool hasDropBoxAnimationCompleted => dropBoxAnimation.hasCompletedDropAnimation;
        public DropBoxBuildingVo dropBoxBuildingVo => _dropBoxBuildingVo;
        public override BaseGameEntityVo baseGameEntityVo => _dropBoxBuildingVo;

        private void OnEnable() => ResetDropBox();

        public override void OnReturnFromPool() => ResetDropBox();

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            // A value object of any other type throws here.
            _dropBoxBuildingVo = (DropBoxBuildingVo)baseGameEntityVo;
            // A new box comes down where it is placed; it lands at once.
            if (!_dropBoxBuildingVo.hasDropped) PlayDropAnimation();
            // Runs in every case so the flag is saved; assigning the same data again skips the
            // drop animation.
            MakeDropped();
            if (_dropBoxBuildingVo.hasOpened) MakeOpen();
        }

        public void ResetDropBox() => dropBoxAnimation.ResetAnimation();

        public void MakeDropped()
        {
            _dropBoxBuildingVo.hasDropped = true;
            dropBoxAnimation.MakeDropped();
        }

        public void MakeOpen()
        {
            _dropBoxBuildingVo.hasOpened = true;
            dropBoxAnimation.MakeOpen();
        }

        public void PlayDropAnimation() => dropBoxAnimation.DropAnimation();

        /// <summary>
        /// This does not set hasOpened, so the saved state stays closed until MakeOpen is called.
        /// </summary>
        public void PlayOpenAnimation() => dropBoxAnimation.OpenCrateAnim();
    }
}
