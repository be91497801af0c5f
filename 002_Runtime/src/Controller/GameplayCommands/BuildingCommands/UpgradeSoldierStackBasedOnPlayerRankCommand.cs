/*
 * Sets the soldier stack building's level from the player's rank index and dispatches a building
 * update. The static helper takes the building, the rank and the signals as arguments, so it does
 * not depend on this command's injections.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpgradeSoldierStackBasedOnPlayerRankCommand : MVCCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            SyncLevelWithRank(runtimeHqModel.GetBuildingByType(BuildingType.SOLIDER_STACK), playerModel.playerRankIndex, modelSignals);
        }

        /// <summary>
        /// Sets the building to the level of the player's rank, within its levels.
        /// </summary>
        internal static void SyncLevelWithRank(HqBuildingVo building, int rank, ModelSignals modelSignals)
        {
            if (building == null) return;
            // The rank is clamped to the building's range: rank 7 with a max level of 5 gives 5,
            // and rank -1 gives 0.
            building.buildingStatsVo.buildingLevel = Mathf.Clamp(rank, 0, building.buildingStatsVo.buildingMaxLevel);
            // This is dispatched even when the level did not change.
            modelSignals.OnHqBuildingUpdated.Dispatch(building);
        }
    }
}
