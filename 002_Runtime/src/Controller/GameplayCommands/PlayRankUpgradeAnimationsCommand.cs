/*
 * Runs when the player's rank goes up. It reports the role change to Scout, then asks
 * ForceClientSignals to upgrade the rank and waits for its completion event. After that event it
 * opens the rank-upgraded screen and sets the game to idle.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Views.Screens;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class PlayRankUpgradeAnimationsCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnit { get; set; }
        [Inject] private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            gameplaySignals.OnPlayerRoleChanged.Dispatch(EnemyRole.Scout);
            UpgradeRank();
        }

        private void UpgradeRank()
        {
            // Subscribing before calling UpgradeRank means a completion raised during that call is
            // still caught.
            ForceClientSignals.Instance.onUpgradeComplete += OnUpgradeRankComplete;

            ForceClientSignals.Instance.UpgradeRank();
        }

        private void OnUpgradeRankComplete()
        {
            // Unsubscribing first keeps a later completion from running this handler again.
            ForceClientSignals.Instance.onUpgradeComplete -= OnUpgradeRankComplete;
            screenSignals.Open.Dispatch(typeof(RankUpgradedScreensView));

            // The screen is opened before the game goes back to idle.
            modelSignals.OnGameStatusChanged.Dispatch(GameStatus.ON_IDLE);
        }
    }
}
