using AssetKits.ParticleImage.Enumerations;
using Cinemachine;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals.Signals;
using Runtime.Controller.Commands;
using Runtime.CustomInspector;
using Runtime.Entity;
using Runtime.Enums.Audio;
using Runtime.Objective.InGameTutorials;
using Runtime.Utility.VFX;
using Runtime.View;
using UnityEngine;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.DataFlow.Extensions;
using Runtime.DataFlow.Utility;
using Runtime.DataFlow.Values;
using UnityEngine.Assertions;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    /// <summary>
    /// Tutorial command for flag capture. It injects the tutorial signals and the player, level
    /// config and runtime level models.
    /// </summary>
    public class CaptureFlagTutorialCommand : MVCCommand
    {
        [Inject]
        private TutorialSignals             tutorialSignals           { get; set; }
        [Inject]
        private IPlayerModel                playerModel               { get; set; }
        [Inject]
        private ILevelConfigDataModel       levelConfigDataModel      { get; set; }
        [Inject]
        private IRuntimeLevelDataModel      runtimeLevelDataModel     { get; set; }

        /// <summary>
        /// Execute has an empty body, so running this command changes no state.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
