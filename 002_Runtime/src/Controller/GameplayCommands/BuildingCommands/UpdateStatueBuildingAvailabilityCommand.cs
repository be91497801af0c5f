/*
 * Keeps the statue's visibility flag matched to whether any HQ building is above level 0. A
 * building update is dispatched only when the flag actually changes.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateStatueBuildingAvailabilityCommand : MVCCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        public override void Execute()
        {
            // The statue shows once any building has been upgraded.
            var statue = runtimeHqModel.GetBuildingByType(BuildingType.STATUE_BUILDING);
            // When the flag already matches, the command returns before the dispatch, so repeated
            // runs send no redundant updates.
            if (statue == null || statue.buildingStatsVo.shouldBeVisible == DoesBuildingsHaveAnyUpgrade()) return;
            statue.buildingStatsVo.shouldBeVisible = DoesBuildingsHaveAnyUpgrade();
            modelSignals.OnHqBuildingUpdated.Dispatch(statue);
        }
        /// <summary>
        /// Returns whether any building has an upgrade.
        /// </summary>
        private bool DoesBuildingsHaveAnyUpgrade()
        {
            // Level 0 counts as not upgraded. Any single building at level 1 or higher is enough.
            return runtimeHqModel.AllHqBuildings.Exists(building => building.buildingStatsVo.buildingLevel > 0);
        }

    }
}
