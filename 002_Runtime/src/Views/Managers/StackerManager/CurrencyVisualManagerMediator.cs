using Runtime.Data.ValueObject;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;

namespace Runtime.Views.Managers.StackerManager
{
    public class CurrencyVisualManagerMediator : Mediator
    {
        /// <summary>
        /// StrangeIoC fills these injected properties before OnRegister runs, so they can be used
        /// there but not in a constructor.
        /// </summary>
        [Inject] private CurrencyVisualManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        private void OnLevelStart()
        {
        }

        private void OnNewBuildingAdded(BuildingVo buildingVo)
        {
        }

        private void OnBuildingRemoved(BuildingVo buildingVo)
        {
        }

        private void RemoveFromGround(StackableCurrency obj)
        {
        }

        /// <summary>
        /// Handlers added to signals here must be removed in OnRemove. Otherwise the signals keep
        /// calling this mediator after its view is destroyed.
        /// </summary>
        public override void OnRegister()
        {
        }

        /// <summary>
        /// StrangeIoC calls this when the view is destroyed.
        /// </summary>
        public override void OnRemove()
        {
        }
    }
}
