/*
 * Relays the view's joystick axis to the input OnJoystickAxis signal. It also makes the view
 * report a zero axis whenever an interstitial or rewarded ad is shown.
 */
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class JoystickScreensMediator : Mediator {
		[Inject]
		private JoystickScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.InputSignals inputSignals { get; set; }
		[Inject]
		private Runtime.Signals.AdSignals adSignals { get; set; }
		private void OnJoystickAxis(UnityEngine.Vector2 axis) { inputSignals.OnJoystickAxis.Dispatch(axis); }
		public override void OnRegister() {
			_view.OnJoystickAxis += OnJoystickAxis;
			// Both ad signals share one handler, so either ad kind resets the reported direction
			// to zero.
			adSignals.OnInterShown.AddListener(_view.ResetDirection);
			adSignals.OnRewardedShown.AddListener(_view.ResetDirection);
		}
		public override void OnRemove() {
			_view.OnJoystickAxis -= OnJoystickAxis;
			adSignals.OnInterShown.RemoveListener(_view.ResetDirection);
			adSignals.OnRewardedShown.RemoveListener(_view.ResetDirection);
		}
	}
}
