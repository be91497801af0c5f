using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	/// <summary>
	/// Generic base mediator; T is constrained to BaseMVCScreenView, so the injected view always
	/// carries Show and Hide.
	/// </summary>
	public class BaseMVCScreenMediator<T> : Mediator where T : BaseMVCScreenView {
		[Inject]
		protected T view { get; set; }
		[Inject]
		protected Runtime.Signals.UISignals uiSignals { get; set; }
		private void ShowScreens(string[] obj) {}
		private void HideScreens(string[] obj) {}
		public override void OnRegister() {}
		public override void OnRemove() {}
	}
}
