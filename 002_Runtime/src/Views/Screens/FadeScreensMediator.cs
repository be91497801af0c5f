/*
 * Passes the camera FadeIn and FadeOut signals, with their duration, straight to the view's fade
 * methods. It subscribes on register and removes the same delegates on remove.
 */
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class FadeScreensMediator : Mediator {
		[Inject]
		private FadeScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.CameraSignals cameraSignals { get; set; }
		public override void OnRegister() {
			cameraSignals.FadeIn.AddListener(_view.FadeIn);
			cameraSignals.FadeOut.AddListener(_view.FadeOut);
		}
		public override void OnRemove() {
			cameraSignals.FadeIn.RemoveListener(_view.FadeIn);
			cameraSignals.FadeOut.RemoveListener(_view.FadeOut);
		}
	}
}
