/*
 * Buys a building's next level when its stats allow. The next-level prices are deducted from the
 * currency held by the building, then the level is raised and UpgradeLevel is reset. The model is
 * saved before the update signal is dispatched, and the level-updated signal follows only when the
 * caller asks for it.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpgradeHqBuildingCommand : MVCCommand<HqBuildingVo, bool>
    {
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        public override void Execute(HqBuildingVo hqBuildingVo, bool dispatchNextLevelUpdated)
        {
            if (!hqBuildingVo.buildingStatsVo.canUpgrade) return;
            // The price of the new level is taken out of what was paid into the building.
            foreach (var price in hqBuildingVo.buildingStatsVo.GetNextLevelPrices())
            {
                var held = hqBuildingVo.currencyVo.currencies.Find(item => item.currencyType == price.currencyType);
                // The amount is clamped at zero: holding 30 against a price of 50 leaves 0. A
                // currency the building does not hold is skipped.
                if (held != null) held.amount = Mathf.Max(0, held.amount - price.amount);
            }

            hqBuildingVo.buildingStatsVo.buildingLevel++;
            hqBuildingVo.UpgradeLevel = 0;
            runtimeHqModel.Save();
            modelSignals.OnHqBuildingUpdated.Dispatch(hqBuildingVo);
            if (dispatchNextLevelUpdated) modelSignals.OnHqBuildingLevelUpdated.Dispatch(hqBuildingVo);
        }
    }
}
