using MVC.Base.Runtime.Abstract.Injectable;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Receives the player's UnitVo, gameplay signals and player model when the player dies.
    /// </summary>
    public class PlayerDiedCommand : MVCCommand
    {
        [Inject] private UnitVo playerUnitVo { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        public override void Execute()
        {
        }
    }
}
