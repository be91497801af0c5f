/*
 * Sends one "combat_started" analytics event when the command runs, tagging it with the player's
 * current level index and with the current section index and combat count from the runtime level
 * data.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using strange.extensions.injector;
using System.Collections.Generic;
using Garnodor;

namespace Runtime.Controller.AnalyticsCommands
{
    public class CombatStartedLog : MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }

        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            // The values are read when the command executes, so the event carries whatever the
            // models hold at that moment.
            Analytics.LogEvent("combat_started", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "section", runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex },
                { "combat", runtimeLevelDataModel.runtimeLevelDataVo.combatCount }
            });
        }
    }
}
