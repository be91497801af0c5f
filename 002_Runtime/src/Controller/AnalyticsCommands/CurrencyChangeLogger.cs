using System.Collections.Generic;
using Runtime.Controller.GameplayCommands;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Signals;
using strange.extensions.injector;

namespace Runtime.Controller.AnalyticsCommands
{
    /// <summary>
    /// Background updater that groups currency changes before they are sent as analytics events.
    /// </summary>
    public class CurrencyChangeLogger : BaseUpdaterCommand
    {
        [Inject]
        private ModelSignals modelSignals { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }

        /// <summary>
        /// Set when a change arrives and not yet flushed, so updates with nothing pending can skip
        /// flushing.
        /// </summary>
        private bool _isDirty;

        private float _lastChangeTime;

        /// <summary>
        /// Source of the latest change; grouped changes are tagged with it.
        /// </summary>
        private CurrencySource _lastCurrencySource;

        /// <summary>
        /// Per-currency totals: the last real balance seen and the summed difference since the last
        /// flush.
        /// </summary>
        private Dictionary<CurrencyType, int> _lastRealValue;
        private Dictionary<CurrencyType, int> _totalDiff;

        private void OnPlayerCurrencyChanged(ModelSignals.PlayerCurrencyChangeArgs obj)
        {
        }

        private void FlushCurrent()
        {
        }

        protected override void OnUpdate()
        { }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }
    }
}
