/*
 * Command that records a mount purchase as an analytics event carrying the level index and the
 * player's current mount.
 */
namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using MVC.Base.Runtime.Concrete.Controller;
    using System.Collections.Generic;
    using Garnodor;
    using Model.Player;
    using Model.Headquarters;

    public class MountPurchaseLog : MVCCommand
    {
		[Inject]
		IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        IPlayerModel playerModel { get; set; }
        public override void Execute()
		{
            // The mount is sent as its ToString text, so the event names whichever mount the
            // player holds when this command runs.
            Analytics.LogEvent("mount_purchased", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "mount", playerModel.currentMount.ToString() }
            });
		}
	}
}
