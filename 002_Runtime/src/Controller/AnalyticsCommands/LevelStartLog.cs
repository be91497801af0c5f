/*
 * Reports the start of the player's current level to analytics through the level-started call
 * rather than a named custom event.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Player;
using strange.extensions.injector;
using Garnodor;

namespace Runtime.Controller.AnalyticsCommands
{
    public class LevelStartLog : MVCCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            Analytics.LogLevelStarted(playerModel.currentLevelIndex);
        }
    }
}
