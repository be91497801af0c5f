/*
 * Checks whether the GraySpaceSave save holds the HasAppliedIdle key and returns early if it does.
 * No further step follows the check in either case.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.Keys;
using Runtime.Model;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class IdleStartCommand : MVCCommand
    {
        [Inject] private IGameModel gameModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
            if (gameModel.HasSaveData(SaveNames.GraySpaceSave, GameplaySaveKeys.HasAppliedIdle))
                return;
        }
    }
}
