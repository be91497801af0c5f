/*
 * Command that records boarding a plane as an analytics event; it receives the boarded mount by
 * injection and logs only when that mount is a plane.
 */
namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using MVC.Base.Runtime.Concrete.Controller;
    using System.Collections.Generic;
    using Garnodor;
    using Model.Player;
    using Model.Headquarters;

    public class PlaneEnterLog : MVCCommand
    {
        [Inject]
        IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        IPlayerModel playerModel { get; set; }
        [Inject]
        IAnalyticsModel analyticsModel { get; set; }
        /// <summary>
        /// The mount boarded; only a plane is logged.
        /// </summary>
        [Inject]
        Entity.Mounts.BaseMount mount { get; set; }
        public override void Execute()
        {
            // Any other mount type, or a null mount, fails the type test and returns without
            // logging anything.
            if (!(mount is Entity.Mounts.PlaneMount)) return;
            Analytics.LogEvent("plane_entered", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex }
            });
        }
    }
}
