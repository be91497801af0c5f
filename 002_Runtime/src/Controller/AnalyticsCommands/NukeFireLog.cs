/*
 * Command that records a nuke firing as an analytics event whose only payload entry is the
 * player's current level index.
 */
namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using MVC.Base.Runtime.Concrete.Controller;
    using System.Collections.Generic;
    using Garnodor;
    using Model.Player;
    using Model.Headquarters;

    public class NukeFireLog : MVCCommand
    {
        [Inject]
        IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        IPlayerModel playerModel { get; set; }
        [Inject]
        IAnalyticsModel analyticsModel { get; set; }
        public override void Execute()
        {
            // The level is read at execution time, so it reflects the level active when the
            // command fires.
            Analytics.LogEvent("nuke_fired", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex }
            });
        }
    }
}
