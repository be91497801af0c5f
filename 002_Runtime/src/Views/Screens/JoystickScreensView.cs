using MVC.Base.Runtime.Abstract.View;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Views.Screens {
	public class JoystickScreensView : MVCScreenView {
		/// <summary>
		/// Public delegate field that carries a Vector2 axis value.
		/// </summary>
		public UnityAction<Vector2> OnJoystickAxis;
		public Joystick joystick;
		/// <summary>
		/// FixedUpdate runs on Unity's fixed physics step, not once per frame.
		/// </summary>
		private void FixedUpdate() { OnJoystickAxis?.Invoke(joystick.Direction); }
		/// <summary>
		/// Reports a released stick, so nothing keeps moving while an ad covers the screen.
		/// </summary>
		public void ResetDirection() { OnJoystickAxis?.Invoke(Vector2.zero); }
	}
}
