using DG.Tweening;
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
		public void FadeIn(float duration) { Fade(1f, duration); }
		public void FadeOut(float duration) { Fade(0f, duration); }
		/// <summary>
		/// Tweens the alpha of the fade image over the duration: 1 covers the screen, 0 clears it.
		/// </summary>
		private void Fade(float alpha, float duration) {
			var color = fadeImage.color;
			DOTween.To(a => fadeImage.color = new Color(color.r, color.g, color.b, a), color.a, alpha, duration);
		}
	}
}
