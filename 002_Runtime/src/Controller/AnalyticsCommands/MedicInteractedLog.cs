/*
 * Command that records a medic interaction as an analytics event tagged with the player's current
 * level index.
 */
namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using MVC.Base.Runtime.Concrete.Controller;
    using System.Collections.Generic;
    using Garnodor;
    using Model.Player;
    using Model.Headquarters;

    public class MedicInteractedLog : MVCCommand
    {
		[Inject]
		IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        IPlayerModel playerModel { get; set; }
        public override void Execute()
		{
            // The payload holds a single "level" entry, read from the player model when Execute
            // runs.
            Analytics.LogEvent("medic_interacted", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex }
            });
		}
	}
}
