using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Debug: the level chosen is kept as the one to load, and the level switches to it.
    /// </summary>
    public class SetTempLevelCommand : MVCCommand
    {
        [Inject] private int levelIndex { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }

        public override void Execute()
        {
            playerModel.loadLevelIndex = levelIndex;
            playerModel.Save();
            levelSignals.ReadyToSwitchNextLevel.Dispatch();
        }
    }
}
