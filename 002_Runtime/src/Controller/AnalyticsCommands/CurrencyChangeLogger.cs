/*
 * Groups player currency changes into "currency_changed" analytics events instead of logging every
 * single change. On init it records the current balance of each currency type and subscribes to
 * the currency change signal. Each change adds its difference from the last known balance to a
 * running total for that currency and restarts a quiet timer. The per-frame update sends one event
 * for each currency with a nonzero total once no change has arrived for FlushDelay seconds, and
 * removal unsubscribes and sends anything still pending.
 */
using System.Collections.Generic;
using Runtime.Controller.GameplayCommands;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Signals;
using strange.extensions.injector;
using System;
using Garnodor;
using UnityEngine;

namespace Runtime.Controller.AnalyticsCommands
{
    public class CurrencyChangeLogger : BaseUpdaterCommand
    {
        [Inject]
        private ModelSignals modelSignals { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }

        private bool _isDirty;

        private float _lastChangeTime;

        private CurrencySource _lastCurrencySource;

        private Dictionary<CurrencyType, int> _lastRealValue;
        private Dictionary<CurrencyType, int> _totalDiff;

        /// <summary>
        /// Seconds without a change after which the grouped changes are sent.
        /// </summary>
        private const float FlushDelay = 2f;

        private void OnPlayerCurrencyChanged(ModelSignals.PlayerCurrencyChangeArgs args)
        {
            // If the last balance was 100, a change to 130 and then one to 90 give totals of 30
            // and then -10, so one event reports -10 with a balance of 90.
            _totalDiff[args.currencyType] = _totalDiff.GetValueOrDefault(args.currencyType) + args.newAmount - _lastRealValue.GetValueOrDefault(args.currencyType);
            _lastRealValue[args.currencyType] = args.newAmount;
            // Only the latest source is kept, shared by all currencies, so a grouped event names
            // the source of the last change.
            _lastCurrencySource = args.currencySource;
            _lastChangeTime = Time.time;
            _isDirty = true;
        }

        private void FlushCurrent()
        {
            foreach (var diff in _totalDiff)
            {
                // Changes that cancel out within the window produce no event.
                if (diff.Value == 0) continue;
                Analytics.LogEvent("currency_changed", new Dictionary<string, object>
                {
                    { "level", playerModel.currentLevelIndex },
                    { "currency", diff.Key.ToString() },
                    { "amount", diff.Value },
                    { "balance", _lastRealValue[diff.Key] },
                    { "source", _lastCurrencySource.ToString() }
                });
            }

            _totalDiff.Clear();
            _isDirty = false;
        }

        protected override void OnUpdate()
        {
            if (_isDirty && Time.time - _lastChangeTime >= FlushDelay) FlushCurrent();
        }

        protected override void OnInit()
        {
            _lastRealValue = new Dictionary<CurrencyType, int>();
            _totalDiff = new Dictionary<CurrencyType, int>();
            foreach (CurrencyType currencyType in Enum.GetValues(typeof(CurrencyType)))
                _lastRealValue[currencyType] = playerModel.PlayerCurrency.GetCurrency(currencyType);
            modelSignals.OnPlayerCurrencyChanged.AddListener(OnPlayerCurrencyChanged);
        }

        protected override void OnRemove()
        {
            modelSignals.OnPlayerCurrencyChanged.RemoveListener(OnPlayerCurrencyChanged);
            if (_isDirty) FlushCurrent();
        }
    }
}
