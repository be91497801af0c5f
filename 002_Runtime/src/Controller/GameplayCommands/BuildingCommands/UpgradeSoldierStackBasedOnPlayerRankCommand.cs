using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Command that upgrades soldier stacks according to the player's rank, reporting the change
    /// through model signals.
    /// </summary>
    public class UpgradeSoldierStackBasedOnPlayerRankCommand : MVCCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
        }
    }
}
