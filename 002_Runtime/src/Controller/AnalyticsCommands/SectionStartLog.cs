using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Player;
using UnityEngine;
using System.Collections.Generic;
using Garnodor;

namespace Runtime.Controller.AnalyticsCommands
{
    /// <summary>
    /// Its four models are filled by property injection, so they need the private setters; Execute
    /// logs the section's start with the level and section index.
    /// </summary>
    public class SectionStartLog:MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel {get; set;}
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel {get; set;}
        [Inject]
        private IAnalyticsModel analyticsModel {get; set;}
        [Inject]
        private IRuntimeHqModel runtimeHqModel {get; set;}
        public override void Execute()
        {
            Analytics.LogEvent("section_started", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "section", runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex }
            });
        }
    }
}
