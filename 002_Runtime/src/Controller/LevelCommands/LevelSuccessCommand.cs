using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level success: the success sound, the rank-area tutorial, the next level kept as the one to
    /// load, and the switch to it.
    /// </summary>
    public class LevelSuccessCommand : MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private GameSignals gameSignals { get; set; }
        [Inject]
        private LevelSignals levelSignals { get; set; }
        [Inject]
        private TutorialSignals tutorialSignals { get; set; }
        [Inject]
        private Model.TutorialModel.ITutorialModel tutorialModel { get; set; }

        public override void Execute()
        {
            gameSignals.onSoundPlay.Dispatch(FMODEvents.OnSuccess);
            // The first level's end shows the rank-area tutorial until it is done.
            if (playerModel.IsTutorial && !tutorialModel.HasTutorialCompletedForLevel(TutorialType.SHOW_RANK_AREA, playerModel.currentLevelIndex))
                tutorialSignals.ShowRankAreaTutorial.Dispatch();
            playerModel.loadLevelIndex = playerModel.currentLevelIndex + 1;
            playerModel.Save();
            levelSignals.ReadyToSwitchNextLevel.Dispatch();
        }
    }
}
