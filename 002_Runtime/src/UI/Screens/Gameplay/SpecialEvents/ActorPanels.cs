using UnityEngine;
using UnityEngine.Events;

namespace Runtime.UI.Screens.Gameplay.SpecialEvents
{
    /// <summary>
    /// Offer panel of a special event; its buy action runs onBuy.
    /// </summary>
    public class ActorPanel : MonoBehaviour
    {
        public UnityEvent onBuy = new UnityEvent();

        public void OnBuyButtonClicked() => onBuy.Invoke();
    }

    public class AirSupportActorPanel : ActorPanel
    {
    }

    public class DropBoxActorPanel : ActorPanel
    {
    }
}
