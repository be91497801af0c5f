using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	/// <summary>
	/// Points the view's arrow as the gameplay signals ask; a missing start is the player when the
	/// args say so.
	/// </summary>
	public class LocationIndicatorScreensMediator : Mediator {
		[Inject]
		private LocationIndicatorScreensView _view { get; set; }
		[Inject]
		private Runtime.Signals.GameplaySignals gameplaySignals { get; set; }
		[Inject]
		private Runtime.Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }
		private void OnIndicateLocation(LocationIndicatorScreensView.IndicateLocationArgs args) {
			var from = args.from;
			if (!from && args.userPlayerIfFromIsNull) from = runtimeUnitModel.GetPlayer().gameObjectRef.transform;
			if (args.clear) _view.ShowPosition(null, null);
			else _view.ShowPosition(from, args.to, args.selfDestroyAfter, args.message);
		}
		public override void OnRegister() { gameplaySignals.IndicateLocation.AddListener(OnIndicateLocation); }
		public override void OnRemove() { gameplaySignals.IndicateLocation.RemoveListener(OnIndicateLocation); }
	}
}
