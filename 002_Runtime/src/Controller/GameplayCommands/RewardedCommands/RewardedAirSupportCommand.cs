/*
 * Requests a rewarded ad tagged "AirSupport" and listens on the shared result signal. When a
 * matching success arrives, it presses the buy button of the air-support panel found in the scene,
 * as if the player had paid.
 */
using System;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Controller.GameplayCommands.SpecialEventCommands;
using Runtime.Enums;
using Runtime.Signals;
using Runtime.UI.Screens.Gameplay.SpecialEvents;

namespace Runtime.Controller.GameplayCommands.RewardedCommands
{
    public class RewardedAirSupportCommand : MVCCommand
    {
        [Inject] private AdSignals adSignals { get; set; }

        public override void Execute()
        {
            adSignals.OnRewardedResult.AddListener(OnRewardedResult);
            adSignals.ShowRewarded.Dispatch("AirSupport");
        }

        private void OnRewardedResult(string source, bool result)
        {
            // Results for other tags are ignored, and the listener stays attached until an
            // "AirSupport" result arrives.
            if (source != "AirSupport") return;

            adSignals.OnRewardedResult.RemoveListener(OnRewardedResult);

            if (result)
            {
                var panel = UnityEngine.Object.FindObjectOfType<AirSupportActorPanel>();
                panel?.OnBuyButtonClicked();
            }
        }
    }
}
