using Runtime.Data.ValueObject;
using Runtime.Model.Level;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Screens
{
    public class WarProgressScreensMediator : Mediator
    {
        [Inject] private WarProgressScreensView _view { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelData { get; set; }
        private float killRatio => runtimeLevelData.runtimeLevelDataVo.killedEnemyUnitCount / (float)runtimeLevelData.runtimeLevelDataVo.enemyUnitCount;
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }

        /// <summary>
        /// Counts one enemy kill toward the win, then moves the bar and refreshes flags; the kill
        /// that leaves none to kill tells that all are dead, and later kills count no more.
        /// </summary>
        private void OnUnitDied(UnitVo unitVo)
        {
            if (unitVo.faction != Runtime.Enums.Faction.Enemy || runtimeLevelData.runtimeLevelDataVo.allEnemyUnitsAreDead) return;
            // kill some
            runtimeLevelData.runtimeLevelDataVo.killedEnemyUnitCount++;

            // don't let it pass the enemy count
            if (runtimeLevelData.runtimeLevelDataVo.killedEnemyUnitCount >= runtimeLevelData.runtimeLevelDataVo.enemyUnitCount)
            {
                runtimeLevelData.runtimeLevelDataVo.killedEnemyUnitCount = runtimeLevelData.runtimeLevelDataVo.enemyUnitCount;
                gameplaySignals.OnAllEnemyUnitsAreDead.Dispatch();
            }

            ShowProgress();
        }

        /// <summary>
        /// Moves the bar and refreshes flags for the section in play; a loaded section starts
        /// from its own count.
        /// </summary>
        private void ShowProgress()
        {
            var enemyWinLimit = runtimeLevelData.runtimeLevelDataVo.enemyUnitCount;
            var killsNeed = enemyWinLimit - runtimeLevelData.runtimeLevelDataVo.killedEnemyUnitCount;
            var kills = enemyWinLimit - killsNeed;
            // e.g. 20 enemies with 5 still needed gives 15 kills and progress 0.75; a total of
            // zero makes the division undefined, and Clamp01 then gives 0 or 1.
            var progress = Mathf.Clamp01(kills / (float)enemyWinLimit);

            _view.SetFlagCount(enemyWinLimit);
            _view.SetProgress(progress, kills);
        }

        public override void OnRegister()
        {
            gameplaySignals.OnUnitDied.AddListener(OnUnitDied);
            levelSignals.OnNewSectionLoaded.AddListener(ShowProgress);
        }

        public override void OnRemove()
        {
            gameplaySignals.OnUnitDied.RemoveListener(OnUnitDied);
            levelSignals.OnNewSectionLoaded.RemoveListener(ShowProgress);
        }
    }
}
