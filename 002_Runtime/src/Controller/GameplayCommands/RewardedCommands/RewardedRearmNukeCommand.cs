/*
 * Shows a rewarded ad tagged "RearmNuke". On a matching success it makes the nuke building ready
 * at once by setting its remaining cooldown to zero, then dispatches the rearm signal.
 */
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.RewardedCommands
{
    public class RewardedRearmNukeCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private AdSignals adSignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            adSignals.OnRewardedResult.AddListener(OnRewardedResult);
            adSignals.ShowRewarded.Dispatch("RearmNuke");
        }

        private void OnRewardedResult(string source, bool result)
        {
            if (source != "RearmNuke") return;

            adSignals.OnRewardedResult.RemoveListener(OnRewardedResult);

            // The building returned for NUKE_BUILDING is cast to NukeBuildingVo, and the cast
            // throws for any other type. The cooldown is zeroed before OnRearmNuke is dispatched,
            // so anything reacting to the signal reads 0.
            if (result)
            {
                ((Runtime.Data.ValueObject.Wrapper.NukeBuildingVo)runtimeHqModel.GetBuildingByType(BuildingType.NUKE_BUILDING)).remainingTimeToNextFire = 0;
                modelSignals.OnRearmNuke?.Dispatch();
            }
        }
    }
}
