/*
 * Marks combat as started by setting the ON_COMBAT status bit and starting the game-wide and
 * runtime level stopwatches, which CombatFinishedCommand later stops. It then announces level
 * entry to the mail campaign. It notifies the chest system only past the first stage.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Signals;
using Runtime.Model.InAppChest;
using Runtime.ControllerCommand;
using Runtime.Util;
using Runtime.Enums;

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    public class CombatStartedCommand : MVCCommand
    {
        #region Injects

        [Inject] IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] IGameModel gameModel { get; set; }

        #endregion

        #region Overridden Methods

        public override void Execute()
        {
            gameModel.Status.Value |= GameStatus.ON_COMBAT;
            gameModel.LevelStopwatch.StartClock();
            runtimeLevelDataModel.levelData.levelStopwatch.StartClock();
            MediatorSignals.InGameMailCampaignSignals.LevelEntered.Dispatch();
            // With stage order 1 no chest signal is sent; stage order 2 or higher sends
            // NormalLevelEntered.
            if (gameModel.CurrentStageOrder > 1)
            {
                MediatorSignals.InAppChestSignals.LevelEntered.Dispatch(ChestTBSSubActionType.NormalLevelEntered);
            }
        }

        #endregion
    }
}
