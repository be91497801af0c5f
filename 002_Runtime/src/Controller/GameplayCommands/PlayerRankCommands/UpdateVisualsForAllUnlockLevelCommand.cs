/*
 * Refreshes the visuals of every HQ building that has a live Mono, with no filter on unlock
 * requirements. This differs from the unlock-level command, which redraws only rank-gated
 * buildings. The injected unlock and rank models are not read.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Rank;
using Runtime.Model.Unlock;


namespace Runtime.Controller.GameplayCommands.PlayerRankCommands
{
    public class UpdateVisualsForAllUnlockLevelCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private IRankDataModel rankDataModel { get; set; }
        public override void Execute()
        {
            foreach (var building in runtimeHqModel.AllHqBuildings)
                if (building.Mono) building.Mono.OnUnitVoUpdated();
        }
    }
}
