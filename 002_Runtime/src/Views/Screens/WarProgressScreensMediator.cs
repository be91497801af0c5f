using Runtime.Data.ValueObject;
using Runtime.Managers;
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
        private float killRatio => runtimeLevelData.GetLevelData().killCountRatio;
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        /// <summary>
        /// Counts one kill toward the win, then moves the bar and refreshes flags.
        /// </summary>
        private void OnUniDied(UnitVo _)
        {
            // kill some
            runtimeLevelData.GetLevelData().uninstallToWinCount--;

            // don't let it go negetive
            if (runtimeLevelData.GetLevelData().uninstallToWinCount < 0)
            {
                runtimeLevelData.GetLevelData().uninstallToWinCount = 0;
                gameplaySignals.OnGameWon.Dispatch();
            }

            var enemyWinLimit = runtimeLevelData.GetLevelData().enemiesCountTotal;
            var killsNeed = runtimeLevelData.GetLevelData().uninstallToWinCount;
            var kills = enemyWinLimit - killsNeed;
            // e.g. 20 enemies with 5 still needed gives 15 kills and progress 0.75; a total of
            // zero makes the division undefined, and Clamp01 then gives 0 or 1.
            var progress = Mathf.Clamp01(kills / (float)enemyWinLimit);

            _view.SetFlagCount(enemyWinLimit);
            _view.SetProgress(progress, (int)kills);
        }

        public override void OnRegister()
        {
            gameplaySignals.OnUniDied.AddListener(OnUniDied);
        }

        public override void OnRemove()
        {
            gameplaySignals.OnUniDied.RemoveListener(OnUniDied);
        }
    }
}
