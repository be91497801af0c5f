using MVC.Base.Runtime.Abstract.View;
using UnityEngine.Events;

namespace Runtime.UI.Screens.Gameplay.SpecialEvents
{
    /// <summary>
    /// Offer panel of a special event on the special item screen; its buy action calls the event in.
    /// </summary>
    public class ActorPanel : MVCView
    {
        public event UnityAction BuyClick;
        public void OnBuyButtonClicked() { BuyClick?.Invoke(); }
    }

    public class AirSupportActorPanel : ActorPanel
    {
    }

    public class DropBoxActorPanel : ActorPanel
    {
    }
}
