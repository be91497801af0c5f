using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Signals.GameplaySignals;
using strange.extensions.injector;

namespace Runtime.Controller.AnalyticsCommands
{
    /// <summary>
    /// Command run at combat end; the statistics come from the injected CombatStatisticsArgs, so
    /// the signal dispatching it must supply that instance.
    /// </summary>
    public class CombatStatisticsLog : MVCCommand
    {
        [Inject]
        private CombatStatisticsArgs combatStatisticsArgs { get; set; }

        [Inject]
        private IPlayerModel playerModel { get; set; }

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
        }
    }
}
