/*
 * Raises the player's rank to match the rank area's building level, then dispatches
 * OnRankUpgraded. It does nothing unless the injected building is a rank increaser. It calls
 * IncreaseRank once for each level the building stands above the player's rank index, and it
 * dispatches the signal even when no step was taken.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Unit;
using Runtime.Model.Player;
using Runtime.Data.ValueObject;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.PlayerRankCommands
{
    public class SyncPlayerRankWithRankAreaCommand : MVCCommand
    {
        [Inject] private HqBuildingVo buildingVo { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            // Only the rank area's levels are ranks.
            if (!buildingVo.IsRankIncreaser) return;

            // The rank area's levels past the player's rank, plus the base.
            var rankLevelsWithBase = buildingVo.buildingStatsVo.buildingLevel - playerModel.playerRankIndex + 1;
            
            // For example, level 5 with rank index 3 gives 3, so IncreaseRank runs twice. A level
            // at or below the rank index runs no steps.
            for (int i = 0; i < Mathf.RoundToInt(rankLevelsWithBase - 1); i++)
            {
                playerModel.IncreaseRank();
            }

            gameplaySignals.OnRankUpgraded.Dispatch();
        }
    }
}
