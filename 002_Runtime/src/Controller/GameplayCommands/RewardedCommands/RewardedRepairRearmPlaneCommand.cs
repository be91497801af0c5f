/*
 * Shows a rewarded ad. When the ad reports success, it dispatches onPlaneReady for each unit id in
 * the HQ's unit list and adds 60 to the lifetime of every deployed unit. Execute subscribes before
 * it dispatches ShowRewarded, so a result raised during that dispatch is still heard. The handler
 * unsubscribes on its first call, whatever the source.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Model.Headquarters;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.RewardedCommands
{
    public class RewardedRepairRearmPlaneCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private AdSignals adSignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            adSignals.OnRewardedResult.AddListener(OnRewardedResult);
            adSignals.ShowRewarded.Dispatch("instant_repair_rearm" + Random.Range(1, 999));
        }

        private void OnRewardedResult(string source, bool result)
        {
            adSignals.OnRewardedResult.RemoveListener(OnRewardedResult);

            // Contains ignores the random suffix, so a result for any request carrying this tag
            // passes this check.
            if (!source.Contains("instant_repair_rearm") || !result)
                return;
            
            var readyUnitValueObjectList = runtimeHqModel.GetUnitValueList();

            for (int i = 0; i < readyUnitValueObjectList.Count; i++)
            {
                modelSignals.onPlaneReady.Dispatch(readyUnitValueObjectList[i].id);
            }

            var deployedUnitValueObjectList = runtimeUnitModel.AllUnits;
            
            for (int i = 0; i < deployedUnitValueObjectList.Count; i++)
            {
                deployedUnitValueObjectList[i].AddLifeTime(60f);
            }
        }
    }
}
