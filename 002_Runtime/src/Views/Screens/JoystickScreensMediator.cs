using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class JoystickScreensMediator : Mediator {
		[Inject]
		private JoystickScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.InputSignals inputSignals { get; set; }
		[Inject]
		private Runtime.Signals.AdSignals adSignals { get; set; }
		public override void OnRegister() {}
		public override void OnRemove() {}
	}
}
