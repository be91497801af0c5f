using Runtime.Model.Unit;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.UI.Screens.Gameplay.SpecialEvents
{
    /// <summary>
    /// Calls the panel's special event in when its buy action runs.
    /// </summary>
    public abstract class ActorPanelMediator<T> : Mediator where T : ActorPanel
    {
        [Inject]
        protected T view { get; set; }
        [Inject]
        protected GameplaySignals gameplaySignals { get; set; }
        public override void OnRegister() { view.BuyClick += OnBuyClick; }
        public override void OnRemove() { view.BuyClick -= OnBuyClick; }
        protected abstract void OnBuyClick();
    }

    /// <summary>
    /// The air-support panel's buy action calls in the friendly helicopter.
    /// </summary>
    public class AirSupportActorPanelMediator : ActorPanelMediator<AirSupportActorPanel>
    {
        protected override void OnBuyClick() => gameplaySignals.SpawnAirSupport.Dispatch();
    }

    /// <summary>
    /// The drop-box panel's buy action drops a box of grey dog tags beside the player.
    /// </summary>
    public class DropBoxActorPanelMediator : ActorPanelMediator<DropBoxActorPanel>
    {
        /// <summary>
        /// The grey dog tags a bought drop box holds.
        /// </summary>
        private const int DropBoxTags = 10;

        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }

        protected override void OnBuyClick() =>
            gameplaySignals.SpawnDropBoxAt.Dispatch(runtimeUnitModel.GetPlayer().reference.transform.position + new Vector3(0f, 0f, 2.5f), DropBoxTags);
    }
}
