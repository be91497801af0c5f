using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class FadeScreensMediator : Mediator {
		[Inject]
		private FadeScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.CameraSignals cameraSignals { get; set; }
		public override void OnRegister() {}
		public override void OnRemove() {}
	}
}
