using System;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Concrete.Data.RuntimeTweak;
using MVC.Base.Runtime.Signals;
using Rewired;
using Runtime.Balance;
using Runtime.Controller.UnitStackCommands;
using Runtime.Data.ScriptableObjects;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Buildings;
using Runtime.Data.ValueObject.Units;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Game;
using Runtime.Game.Balance;
using Runtime.Game.Balance.Converters;
using Runtime.Game.Utils;
using Runtime.Gameplay.Elriza.Control;
using Runtime.Gameplay.Elriza.Interfaces;
using Runtime.InputHandling;
using Runtime.Interfaces;
using Runtime.Managers;
using Runtime.MetaSystem;
using Runtime.Mission;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.AspectRatioAccelerator;
using Runtime.Model.Buildings;
using Runtime.Model.HarvestStack;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Mechanics.Resource;
using Runtime.Model.Navigation;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.StandDynamic;
using Runtime.Model.Timer;
using Runtime.Model.Unit;
using Runtime.Model.UnitElement;
using Runtime.Monetization;
using Runtime.Signals;
using Runtime.Utility;
using Runtime.Utility.Managers;
using Runtime.Utility.MathUtil;
using Runtime.Utility.ObjectActivationStrategy;
using Runtime.Utility.ObjectPool;
using Runtime.Utility.ObjectTweener;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Runs when a level is set up. It rewires the initialize-complete signal so that finishing
    /// setup counts as a level win.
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
            var signal = levelSignals.onLevelInitializeComplete;
            // Clears old listeners first, so running this again adds no second handler that would
            // dispatch success twice.
            signal.RemoveAllListeners();
            signal.AddListener(() =>
            {
                // The null-conditional skips the dispatch when no success signal is bound.
                levelSignals.onLevelSuccessful?.Dispatch();
            });

            // Recovery treats the barista purchase as already made.
            runtimeHqModel.BaristaPurchaseSuccessful = true;

            // The stand count is taken from the config, not from saved runtime data.
            runtimeLevelDataModel.BigIceCreamStandCount = levelConfig.BigIceCreamCount;
        }
        public override void Execute()
        {
            var signal = levelSignals.onLevelInitializeComplete;
            // Same clear-then-add order as in TryToRecover, so exactly one success handler stays
            // bound.
            signal.RemoveAllListeners();
            signal.AddListener(() =>
            {
                levelSignals.onLevelSuccessful?.Dispatch();
            });
        }
    }
}
