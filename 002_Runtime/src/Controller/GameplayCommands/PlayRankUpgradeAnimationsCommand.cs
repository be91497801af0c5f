using Common;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Client;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Signals.UISignals.Gameplay;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class PlayRankUpgradeAnimationsCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnit { get; set; }
        [Inject] private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
            gameplaySignals.OnPlayerRoleChanged(EnemyRole.Scout);
            UpgradeRank();
        }

        private void UpgradeRank()
        {
            // Subscribe before calling UpgradeRank so a completion raised during that call is not
            // missed.
            ForceClientSignals.Instance.onUpgradeComplete += OnUpgradeRankComplete;

            ForceClientSignals.Instance.UpgradeRank();
        }

        private void OnUpgradeRankComplete()
        {
            // Unsubscribe first so this handler runs once per command and the delegate stops
            // holding this command.
            ForceClientSignals.Instance.onUpgradeComplete -= OnUpgradeRankComplete;
            screenSignals.OpenSignal.Dispatch(new ScreenSignalOpenContext(ScreenName.MainScreen));

            // The main screen is opened before the game goes back to Running.
            gameplaySignals.GameStateChanged(GameStatus.Running);
        }
    }
}
