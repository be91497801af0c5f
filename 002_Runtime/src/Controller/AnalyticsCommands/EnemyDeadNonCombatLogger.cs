/*
 * Counts enemy deaths that happen outside combat and reports them in batches as
 * "enemy_dead_non_combat" analytics events. Each such death from the unit died signal raises a
 * counter and restarts a quiet timer. The per-frame update sends the count with the current level
 * and section once FlushDelay seconds pass without another such death, then resets the count.
 * Removal unsubscribes and sends any pending count.
 */
using Runtime.Controller.GameplayCommands;
using Runtime.Data.ValueObject;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using strange.extensions.injector;
using System.Collections.Generic;
using Garnodor;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Controller.AnalyticsCommands
{
    public class EnemyDeadNonCombatLogger : BaseUpdaterCommand
    {
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private IGameModel model { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelData { get; set; }

        private bool _isDirty;
        private float _lastDeadEnemyTime;
        private int _deadEnemyCount;

        /// <summary>
        /// Seconds without a death after which the grouped deaths are sent.
        /// </summary>
        private const float FlushDelay = 2f;

        private void OnUnitDied(UnitVo unitVo)
        {
            if (unitVo.faction != Faction.Enemy) return;
            // HasFlag makes the check hold whatever other status flags are set alongside
            // ON_COMBAT.
            if (model.Status.Value.HasFlag(GameStatus.ON_COMBAT)) return;
            _deadEnemyCount++;
            _lastDeadEnemyTime = Time.time;
            _isDirty = true;
        }

        private void Flush()
        {
            Analytics.LogEvent("enemy_dead_non_combat", new Dictionary<string, object>
            {
                { "level", playerModel.currentLevelIndex },
                { "section", runtimeLevelData.runtimeLevelDataVo.currentSectionIndex },
                { "count", _deadEnemyCount }
            });
            _deadEnemyCount = 0;
            _isDirty = false;
        }

        protected override void OnUpdate()
        {
            // The window slides: with deaths at 0s and 1.5s, the event is sent at 3.5s with a
            // count of 2.
            if (_isDirty && Time.time - _lastDeadEnemyTime >= FlushDelay) Flush();
        }

        protected override void OnInit()
        {
            gameplaySignals.OnUnitDied.AddListener(OnUnitDied);
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnUnitDied.RemoveListener(OnUnitDied);
            if (_isDirty) Flush();
        }
    }
}
