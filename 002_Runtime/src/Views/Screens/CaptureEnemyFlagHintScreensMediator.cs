/*
 * Sets the flag hint once, at registration, from the current section index and whether that
 * section is the last. It adds no listener for later changes.
 */
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens {
	public class CaptureEnemyFlagHintScreensMediator : Mediator {
		[Inject]
		private CaptureEnemyFlagHintScreensView _view { get; set; }
		[Inject]
		private Runtime.Model.Level.IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
		public override void OnRegister() {
			var levelData = runtimeLevelDataModel.runtimeLevelDataVo;
			_view.SetFlagIndex(levelData.currentSectionIndex, levelData.isThisLastSection);
		}
		public override void OnRemove() {}
	}
}
