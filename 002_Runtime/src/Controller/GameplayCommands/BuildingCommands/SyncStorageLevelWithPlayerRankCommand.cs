/*
 * Keeps the storage box building's level in step with the player's rank each time the command
 * runs.
 */
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class SyncStorageLevelWithPlayerRankCommand : MVCCommand
    {
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Model.Player.IPlayerModel playerModel { get; set; }
        [Inject] private Model.Unlock.IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private Signals.ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            // Reuses the static helper from UpgradeSoldierStackBasedOnPlayerRankCommand, so the
            // storage box and soldier stacks follow one rank-sync rule; the building, rank index
            // and model signals all go to it.
            UpgradeSoldierStackBasedOnPlayerRankCommand.SyncLevelWithRank(
                runtimeHqModel.GetBuildingByType(Enums.BuildingType.STORAGE_BOX), playerModel.playerRankIndex, modelSignals);
        }
    }
}
