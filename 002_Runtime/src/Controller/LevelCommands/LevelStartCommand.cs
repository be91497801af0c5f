using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using MVC.Base.Runtime.Signals;
using Runtime.Game;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Constants;
using Runtime.Extensions;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level start: opens the gameplay screens, starts the level's handlers, shows the banner
    /// unless no-ads is owned and tells the SDK which level started.
    /// </summary>
    public class LevelStartCommand : MVCCommand
    {
        [Inject]
        private TutorialSignals tutorialSignals { get; set; }
        [Inject]
        private Model.TutorialModel.ITutorialModel tutorialModel { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private ScreenSignals screenSignals { get; set; }
        [Inject]
        private LevelSignals levelSignals { get; set; }
        [Inject]
        private AdSignals adSignals { get; set; }
        [Inject]
        private ILevelConfigDataModel levelConfigDataModel { get; set; }

        public override void Execute()
        {
            // The first level teaches: its start shows the first-tent tutorial until it is done.
            if (playerModel.IsTutorial && !tutorialModel.HasTutorialCompletedForLevel(Enums.TutorialType.SHOW_FIRST_TENT, playerModel.currentLevelIndex))
                tutorialSignals.ShowFirstTentTutorial.Dispatch();
            screenSignals.Open(GameScreens.Joystick);
            screenSignals.Open(GameScreens.PlayerCurrency);
            screenSignals.Open(GameScreens.RankUpgradeProgress);
            screenSignals.Open(GameScreens.WarProgress);
            screenSignals.Open(GameScreens.SpecialItemProgress);
            levelSignals.StartHandlers.Dispatch();
            adSignals.UpdateBannerVisibility.Dispatch();
            Garnodor.Utilities.SceneManager.OnLevelStart.Invoke(new Garnodor.Utilities.LevelStartContext
                { LevelName = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex).levelName });
        }
    }
}
