using Cinemachine;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Entity;
using UnityEngine;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.View;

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
