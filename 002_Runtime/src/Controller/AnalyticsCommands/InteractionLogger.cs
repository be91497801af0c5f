/*
 * Logs the first upgrade and the first upgrade interaction of each item as analytics events,
 * listening to two analytics signals. Each handler builds a key from the level and game ids and
 * asks the analytics model whether that key was already recorded for its kind of event. Only on a
 * first occurrence does it mark the key and send the event, and upgrades and interactions are
 * tracked separately.
 */
using Runtime.Controller.GameplayCommands;
using Runtime.Model.AnalyticsModel;
using Runtime.Signals;
using strange.extensions.injector;
using System.Collections.Generic;
using Garnodor;

namespace Runtime.Controller.AnalyticsCommands
{
    public class InteractionLogger : BaseUpdaterCommand
    {
        [Inject]
        private AnalyticsSignals analyticsSignals { get; set; }
        [Inject]
        private IAnalyticsModel analyticsModel { get; set; }

        private void OnUpgrade(InteractionArgs args)
        {
            // A level id of 3 and a game id of 7 give the key "3_7".
            var id = args.level_id + "_" + args.game_id;
            if (analyticsModel.HasUpdatedBefore(id)) return;
            analyticsModel.SetUpdated(id);
            Log("first_upgrade", args);
        }

        private void OnUpgradeInteract(InteractionArgs args)
        {
            var id = args.level_id + "_" + args.game_id;
            if (analyticsModel.HasInteractedBefore(id)) return;
            analyticsModel.SetInteracted(id);
            Log("first_upgrade_interact", args);
        }

        private static void Log(string eventName, InteractionArgs args)
        {
            Analytics.LogEvent(eventName, new Dictionary<string, object>
            {
                { "level_id", args.level_id },
                { "game_id", args.game_id }
            });
        }

        protected override void OnInit()
        {
            analyticsSignals.OnUpgrade.AddListener(OnUpgrade);
            analyticsSignals.OnUpgradeInteract.AddListener(OnUpgradeInteract);
        }

        protected override void OnRemove()
        {
            analyticsSignals.OnUpgrade.RemoveListener(OnUpgrade);
            analyticsSignals.OnUpgradeInteract.RemoveListener(OnUpgradeInteract);
        }
    }
}
