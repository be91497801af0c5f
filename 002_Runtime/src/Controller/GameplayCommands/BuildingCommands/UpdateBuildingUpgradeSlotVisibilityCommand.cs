/*
 * Recomputes, for each headquarters building, whether its upgrade slots should show, using that
 * building's unlock requirements and the player's current level index.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Extensions;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateBuildingUpgradeSlotVisibilityCommand : MVCCommand
    {
        [Inject] private Model.Unlock.IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private Model.Player.IPlayerModel playerModel { get; set; }
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            // Only the flag is written, for every building on each run; unlike the visibility
            // command, no signal is sent here.
            foreach (var building in runtimeHqModel.AllHqBuildings)
                building.isUpgradeSlotVisible = building.ShouldUpgradeSlotsBeVisible(hqUnlockConfigModel.GetRequirements(building.id), playerModel.currentLevelIndex);
        }
    }
}
