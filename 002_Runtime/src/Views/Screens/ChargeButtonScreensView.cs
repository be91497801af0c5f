/*
 * Raises ChargeClick when OnChargeClick is called; with no subscriber, it does nothing.
 */
using MVC.Base.Runtime.Abstract.View;
using UnityEngine.Events;

namespace Runtime.Views.Screens {
	public class ChargeButtonScreensView : MVCScreenView {
		public event UnityAction ChargeClick;
		public void OnChargeClick() { ChargeClick?.Invoke(); }
	}
}
