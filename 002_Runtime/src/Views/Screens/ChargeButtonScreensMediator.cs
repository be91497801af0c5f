/*
 * Turns a charge button press into the gameplay StartCombat signal, subscribing to the view's
 * event only between OnRegister and OnRemove.
 */
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class ChargeButtonScreensMediator : Mediator {
		[Inject]
		private ChargeButtonScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.GameplaySignals gameplaySignals { get; set; }
		public override void OnRegister() { _view.ChargeClick += OnChargeClick; }
		public override void OnRemove() { _view.ChargeClick -= OnChargeClick; }
		private void OnChargeClick() { gameplaySignals.StartCombat.Dispatch(); }
	}
}
