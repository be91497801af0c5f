/*
 * Re-evaluates unlock and visibility for each headquarters building from the player's rank,
 * records and announces first-time unlocks, and dispatches an update only when something changed.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using Runtime.Extensions;


namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateBuildingVisibilityCommand : MVCCommand
    {
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Model.Unlock.IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private Model.Player.IPlayerModel playerModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private Model.Headquarters.IBuildingUnlockHistoryModel unlockHistory { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
            var buildings = runtimeHqModel.AllHqBuildings;
            foreach (var building in buildings)
            {
                // Buildings flagged to ignore visibility updates keep their flags and get no
                // signals.
                if (building.buildingStatsVo.ignoreVisibilityUpdate) continue;
                var unlockConfig = hqUnlockConfigModel.GetRequirements(building.id);
                // Captured before recomputing so that a change can be detected for the dispatch
                // below.
                var wasVisible = building.buildingStatsVo.shouldBeVisible;
                // A building unlocked once stays unlocked, and is announced the time it unlocks; its visibility
                // counts the unlock.
                var unlocks = !building.IsUnlocked && building.ShouldBeUnlocked(unlockConfig, playerModel.playerRankIndex);
                if (unlocks) building.buildingStatsVo.shouldBeUnlocked = true;
                // Takes the full building list, so one building's visibility may depend on others;
                // buildings earlier in the list are already updated when later ones are checked.
                building.buildingStatsVo.shouldBeVisible = building.ShouldBeVisible(unlockConfig, buildings, playerModel.playerRankIndex);
                // A fresh unlock dispatches the update whether or not visibility changed, then the
                // new-building signal; the unlock history is written first.
                if (unlocks)
                {
                    unlockHistory.SetBuildingUnlocked(building.id);
                    modelSignals.OnHqBuildingUpdated.Dispatch(building);
                    gameplaySignals.OnNewBuildingUnlocked.Dispatch(building);
                }
                else if (wasVisible != building.buildingStatsVo.shouldBeVisible) modelSignals.OnHqBuildingUpdated.Dispatch(building);
            }
        }
    }
}
