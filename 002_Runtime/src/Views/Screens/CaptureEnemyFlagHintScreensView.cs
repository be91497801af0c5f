/*
 * Shows which flag to capture, counting flags from one.
 */
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;

namespace Runtime.Views.Screens {
	public class CaptureEnemyFlagHintScreensView : MVCScreenView {
		[SerializeField]
		private TMPro.TextMeshProUGUI hintText;
		protected override void Start() {}
		protected override void OnDisable() {}
		public void SetFlagIndex(int flagIndex, bool isLast) {
			// Index 0 reads "CAPTURE FLAG 1"; when isLast is true, the index is ignored.
			hintText.text = isLast ? "CAPTURE THE LAST FLAG" : $"CAPTURE FLAG {flagIndex + 1}";
		}
	}
}
