using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	/// <summary>
	/// Only the view is injected here; no signals or models.
	/// </summary>
	public class LocationIndicatorScreensMediator : Mediator {
		[Inject]
		private LocationIndicatorScreensView _view { get; set; }
		public override void OnRegister() {}
		public override void OnRemove() {}
	}
}
