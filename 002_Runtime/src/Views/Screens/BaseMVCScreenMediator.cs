/*
 * Shows or hides this screen when a UI signal lists a key that its view's class name starts with.
 * On register it also applies the view's start-hidden flag, and the listeners it adds are removed
 * again in OnRemove.
 */
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class BaseMVCScreenMediator<T> : Mediator where T : BaseMVCScreenView {
		[Inject]
		protected T view { get; set; }
		[Inject]
		protected Runtime.Signals.UISignals uiSignals { get; set; }
		/// <summary>
		/// A screen key names the screen views whose class name starts with it, e.g. "PlaneBomb".
		/// </summary>
		private bool IsListed(string[] screens) => System.Array.Exists(screens, screen => view.GetType().Name.StartsWith(screen));
		/// <summary>
		/// If no key matches, the signal leaves this screen as it is. The same check gates
		/// HideScreens.
		/// </summary>
		private void ShowScreens(string[] screenNames) { if (IsListed(screenNames)) view.Show(); }
		private void HideScreens(string[] screenNames) { if (IsListed(screenNames)) view.Hide(); }
		public override void OnRegister() {
			uiSignals.ShowScreens.AddListener(ShowScreens);
			uiSignals.HideScreens.AddListener(HideScreens);
			// Runs after both listeners are attached; hiding deactivates the view's object.
			if (view.startHidden) view.Hide();
		}
		public override void OnRemove() {
			uiSignals.ShowScreens.RemoveListener(ShowScreens);
			uiSignals.HideScreens.RemoveListener(HideScreens);
		}
	}
}
