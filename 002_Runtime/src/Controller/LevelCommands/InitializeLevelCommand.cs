using System;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Game;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Utility;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Runs when a level is set up. It rewires the initialize-complete signal so that finishing
    /// setup starts the level.
    /// </summary>
    public class InitializeLevelCommand : MVCCommand
    {
        [Inject]
        private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private LevelSignals levelSignals { get; set; }
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private IGameModel gameModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        
        /// <summary>
        /// Does the same signal rewiring as Execute, then restores part of the earlier progress
        /// from the level config.
        /// </summary>
        private void TryToRecover(LevelVo levelConfig)
        {
            var signal = levelSignals.OnLevelInitialized;
            // A one-shot handler, so running this again adds no second handler that would start the
            // level twice, and the other listeners of the signal stay.
            signal.AddOnce(() =>
            {
                // The null-conditional skips the dispatch when no start signal is bound.
                levelSignals.LevelStart?.Dispatch();
            });

            // Recovery treats the barista purchase as already made.
            runtimeHqModel.BaristaPurchaseSuccessful = true;

            // The stand count is taken from the config, not from saved runtime data.
            runtimeLevelDataModel.BigIceCreamStandCount = levelConfig.BigIceCreamCount;
        }
        public override void Execute()
        {
            var signal = levelSignals.OnLevelInitialized;
            // A one-shot handler as in TryToRecover, so exactly one start handler is bound.
            signal.AddOnce(() =>
            {
                levelSignals.LevelStart?.Dispatch();
            });
        }
    }
}
