/*
 * Reports the end of a combat as one "combat_finished" analytics event, combining the player's
 * current level index with the outcome and casualty counts carried by the injected combat
 * statistics arguments.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using static Runtime.Signals.GameplaySignals;
using strange.extensions.injector;
using System.Collections.Generic;
using Garnodor;

namespace Runtime.Controller.AnalyticsCommands
{
    public class CombatStatisticsLog : MVCCommand
    {
        /// <summary>
        /// Supplies the win flag and the dead player and enemy unit counts that are sent with the
        /// event.
        /// </summary>
        [Inject]
        private CombatStatisticsArgs combatStatisticsArgs { get; set; }

        [Inject]
        private IPlayerModel playerModel { get; set; }

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            Analytics.LogEvent("combat_finished", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "won", combatStatisticsArgs.hasWon },
                { "dead_player_units", combatStatisticsArgs.deadPlayerUnitCount },
                { "dead_enemy_units", combatStatisticsArgs.deadEnemyUnitCount }
            });
        }
    }
}
