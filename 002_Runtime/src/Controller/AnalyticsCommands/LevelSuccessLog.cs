/*
 * Command that reports a level success to the static analytics logger, passing the player's
 * current level index.
 */
namespace Runtime.Controller.AnalyticsCommands
{
    using Model.AnalyticsModel;
    using MVC.Base.Runtime.Concrete.Controller;
    using Garnodor;
    using Model.Player;

    public class LevelSuccessLog : MVCCommand
    {
        [Inject]
        IPlayerModel playerModel { get; set; }
        public override void Execute()
        {
            // The index is read when the command executes.
            Analytics.LogLevelSucceeded(playerModel.currentLevelIndex);
        }
    }
}
