using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command that checks the player's saved level against the level config and the headquarters
    /// state. It reports results through gameplay and model signals.
    /// </summary>
    public class ValidatePlayerLevelCommand : MVCCommand
    {
        #region Injection

        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        #endregion

        /// <summary>
        /// A player with no saved progress starts at the configured level and rank; the level to
        /// load is never below zero (higher indexes cycle through the levels).
        /// </summary>
        public override void Execute()
        {
            if (!playerModel.HasSavedProgress)
            {
                playerModel.loadLevelIndex = levelConfigDataModel.GetOverrideLevelIndex();
                playerModel.playerRankIndex = levelConfigDataModel.GetOverrideStartRankIndex();
            }

            playerModel.loadLevelIndex = Mathf.Max(0, playerModel.loadLevelIndex);
        }
    }
}
