using GarnoDor.Attributes;
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;

namespace Runtime.Views.Screens {
	/// <summary>
	/// RequireComponent makes Unity add a CanvasGroup and RectTransform when this component is
	/// added, so both are present on the object.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup), typeof(RectTransform))]
	public class BaseMVCScreenView : MVCScreenView {
		[SerializeField]
		[OwnComponent]
		private CanvasGroup _canvasGroup;
		/// <summary>
		/// Serialized inspector flag for screens meant to begin hidden.
		/// </summary>
		public bool startHidden;
		/// <summary>
		/// A screen is shown while its object is active.
		/// </summary>
		public void Show() { gameObject.SetActive(true); }
		public void Hide() { gameObject.SetActive(false); }
	}
}
