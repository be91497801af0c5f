using Runtime.Controller.GameplayCommands;
using Runtime.Model.AnalyticsModel;
using Runtime.Signals;
using strange.extensions.injector;

namespace Runtime.Controller.AnalyticsCommands
{
    /// <summary>
    /// Background updater that logs upgrade interactions through the analytics model.
    /// </summary>
    public class InteractionLogger : BaseUpdaterCommand
    {
        [Inject]
        private AnalyticsSignals analyticsSignals { get; set; }
        [Inject]
        private IAnalyticsModel analyticsModel { get; set; }

        /// <summary>
        /// Upgrades and upgrade interactions share InteractionArgs and arrive through separate
        /// handlers.
        /// </summary>
        private void OnUpgrade(InteractionArgs obj)
        {
        }

        private void OnUpgradeInteract(InteractionArgs obj)
        {
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }
    }
}
