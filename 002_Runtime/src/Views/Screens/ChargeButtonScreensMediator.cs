using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class ChargeButtonScreensMediator : Mediator {
		[Inject]
		private ChargeButtonScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.GameplaySignals gameplaySignals { get; set; }
		public override void OnRegister() {}
		public override void OnRemove() {}
		private void OnChargeClick() {}
	}
}
