namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using Model.Player;
    using MVC.Base.Runtime.Concrete.Controller;
    using System.Collections.Generic;
    using Garnodor;
    using Model.Level;
    using Model.Headquarters;

    /// <summary>
    /// Command run when a section is cleared; it logs the level and the index of the section
    /// cleared.
    /// </summary>
    public class SectionCompleteLog : MVCCommand
    {
        [Inject]
        IPlayerModel playerModel { get; set; }
        /// <summary>
        /// Runtime level data sits alongside the player, analytics and headquarters models, and the
        /// injector sets all four before Execute.
        /// </summary>
        [Inject]
        IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject]
        IAnalyticsModel analyticsModel { get; set; }
        [Inject]
        IRuntimeHqModel runtimeHqModel { get; set; }
        public override void Execute()
        {
            Analytics.LogEvent("section_completed", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "section", runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex }
            });
        }
    }
}
