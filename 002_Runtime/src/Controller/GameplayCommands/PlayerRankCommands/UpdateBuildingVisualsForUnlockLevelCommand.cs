/*
 * Tells each HQ building that has rank-gated building levels in its unlock requirements to refresh
 * its visuals. A null or empty list compares false against zero, so those buildings are skipped.
 * Buildings whose Mono is missing or destroyed are skipped too. The injected rank model is not
 * read.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Rank;
using Runtime.Model.Unlock;


namespace Runtime.Controller.GameplayCommands.PlayerRankCommands
{
    public class UpdateBuildingVisualsForUnlockLevelCommand : MVCCommand
    {
        [Inject] private IRankDataModel rankDataModel { get; set; }
        [Inject] private IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            // Buildings whose levels open with the rank redraw for the new rank.
            foreach (var building in runtimeHqModel.AllHqBuildings)
                if (hqUnlockConfigModel.GetRequirements(building.id).buildingLevelsUnlockRank?.Length > 0 && building.Mono)
                    building.Mono.OnUnitVoUpdated();
        }
    }
}
