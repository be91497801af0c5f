using MVC.Base.Runtime.Abstract.Injectable;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Receives the player's UnitVo, gameplay signals and player model when the player dies, and
    /// completes his revive once a life saver has brought him back.
    /// </summary>
    public class PlayerDiedCommand : MVCCommand
    {
        [Inject] private UnitVo playerUnitVo { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private MVC.Base.Runtime.Abstract.Injectable.Provider.IUpdateProvider updateProvider { get; set; }
        public override void Execute()
        {
            updateProvider.StartCoroutine(ReviveRoutine());
        }

        private System.Collections.IEnumerator ReviveRoutine()
        {
            yield return new WaitUntil(() => !playerUnitVo.unitStatsVo.isDead);
            if (playerUnitVo.reference is Entity.Units.PlayerSoldier playerSoldier) playerSoldier.Revive();

            gameplaySignals.OnPlayerRevived.Dispatch(playerUnitVo);
        }
    }
}
