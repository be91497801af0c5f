using MVC.Base.Runtime.Abstract.View;
using UnityEngine;
using UnityEngine.UI;

namespace Runtime.Views.Screens {
	public class FadeScreensView : MVCScreenView {
		[SerializeField]
		private Image fadeImage;
		protected override void OnDisable() {}
		/// <summary>
		/// Duration is a float passed through unchanged.
		/// </summary>
		public void FadeIn(float duration) {}
		public void FadeOut(float duration) {}
	}
}
