using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level success. Its only effect is the success sound.
    /// </summary>
    public class LevelSuccessCommand : MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private GameSignals gameSignals { get; set; }

        public override void Execute()
        {
            gameSignals.onSoundPlay.Dispatch(FMODEvents.OnSuccess);
        }
    }
}
