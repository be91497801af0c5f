/*
 * Ends a combat by clearing the ON_COMBAT status flag, stopping both level stopwatches and
 * stopping the tutorial. It then branches on the injected combat result. On a win where the level
 * can change, the level success sequence is retained. On a win where it cannot, the stage is
 * finished at once, through the secret-stage handler or the stage success sequence. Every win also
 * announces completion to the mail campaign and chest signals. A loss retains the level fail
 * sequence.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.ControllerCommand;
using Runtime.Model.InAppChest;
using Runtime.Model.Stage;
using strange.extensions.command.api;
using Runtime.Util;
using Runtime.Enums;


namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    public class CombatFinishedCommand : MVCCommand
    {
        #region Injects

        [Inject] bool combatResult { get; set; }
        [Inject] IGameModel gameModel { get; set; }
        [Inject] TutorialSignals tutorialSignals { get; set; }
        [Inject] IPlayerModel playerModel { get; set; }
        [Inject] ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        #endregion
        #region Overridden Methods

        public override void Execute()
        {
            // Clears only the ON_COMBAT bit and keeps any other status flags, undoing the |= done
            // in CombatStartedCommand.
            gameModel.Status.Value &= ~GameStatus.ON_COMBAT;
            gameModel.LevelStopwatch.StopClock();
            // Both clocks stop here, pairing with the two StartClock calls in
            // CombatStartedCommand.
            runtimeLevelDataModel.levelData.levelStopwatch.StopClock();
            tutorialSignals.StopTutorial.Dispatch();
            ICommand winLevelCommand = gameModel.LevelSuccessSequenceCommand.GetCommandInstance();
            ICommand loseLevelCommand = gameModel.LevelFailSequenceCommand.GetCommandInstance();
            // Decides whether a win ends the whole level or only the current stage.
            bool canChangeLevel = gameModel.CanChangeLevel();

            if (combatResult)
            {
                if (canChangeLevel)
                {
                    
                    // The selected level index goes into the success params before the success
                    // sequence is retained.
                    gameModel.LevelSuccessStateParams.LevelNumber = gameModel.SelectedLevelIndex;
                    Retain(winLevelCommand);
                }
                else
                {
                    // Secret encounters go to HandleSecretStageWin; any other encounter runs the
                    // stage success sequence directly rather than retaining it.
                    if (levelConfigDataModel.levelConfigData._unitEncounter == UnitEncounter.Secret) gameModel.HandleSecretStageWin();
                    else gameModel.StageSuccessSequenceCommand.GetCommandInstance().Execute();
                    
                }
                
                // These three dispatches run on every win, whether it finished the level or only
                // the stage.
                MediatorSignals.InGameMailCampaignSignals.StageCompleted.Dispatch();
                MediatorSignals.InGameMailCampaignSignals.LevelCompleted.Dispatch();
                MediatorSignals.InAppChestSignals.LevelCompleted.Dispatch(ChestTBSSubActionType.StageCompleted);
            }
            else
            {
                // A loss retains the fail sequence whatever canChangeLevel returned.
                Retain(loseLevelCommand);
            }

            
        }

        #endregion
    }
}
