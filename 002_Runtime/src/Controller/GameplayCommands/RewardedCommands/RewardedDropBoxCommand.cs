/*
 * Follows the same request-and-wait flow as the air-support reward, under the tag "DropBox". On a
 * matching success it triggers the buy action of the drop-box panel found in the scene.
 */
using System;
using Runtime.Controller.GameplayCommands.SpecialEventCommands;
using Runtime.Enums;
using Runtime.Signals;
using Runtime.UI.Screens.Gameplay.SpecialEvents;
using UnityEngine;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Unit;
using Runtime.Model.Headquarters;

namespace Runtime.Controller.GameplayCommands.RewardedCommands
{
    public class RewardedDropBoxCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private AdSignals adSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
            adSignals.OnRewardedResult.AddListener(OnRewardedResult);
            adSignals.ShowRewarded.Dispatch("DropBox");
        }

        private void OnRewardedResult(string source, bool result)
        {
            if (source != "DropBox") return;

            // The listener is removed on the first matching result, whether the ad succeeded or
            // failed, so this command acts on at most one result.
            adSignals.OnRewardedResult.RemoveListener(OnRewardedResult);

            if (result)
            {
                var panel = UnityEngine.Object.FindObjectOfType<DropBoxActorPanel>();
                // If no drop-box panel is in the scene, the null-conditional call skips the buy
                // action.
                panel?.OnBuyButtonClicked();
            }
        }
    }
}
