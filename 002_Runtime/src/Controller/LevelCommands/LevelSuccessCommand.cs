using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level success: the success sound, the next level kept as the one to load, and the switch
    /// to it.
    /// </summary>
    public class LevelSuccessCommand : MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private GameSignals gameSignals { get; set; }
        [Inject]
        private LevelSignals levelSignals { get; set; }

        public override void Execute()
        {
            gameSignals.onSoundPlay.Dispatch(FMODEvents.OnSuccess);
            playerModel.loadLevelIndex = playerModel.currentLevelIndex + 1;
            playerModel.Save();
            levelSignals.ReadyToSwitchNextLevel.Dispatch();
        }
    }
}
