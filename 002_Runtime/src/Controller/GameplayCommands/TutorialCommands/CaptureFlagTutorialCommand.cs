/*
 * When executed, picks the flag pole that belongs to the current section and asks the location
 * indicator to point at it with a "CaptureFlag" message.
 */
using System.Linq;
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
        [Inject]
        private GameplaySignals             gameplaySignals           { get; set; }

        /// <summary>
        /// Points the location indicator from the player at the section's flag: the level's flags stand one a section
        /// along it.
        /// </summary>
        public override void Execute()
        {
            // Poles are ordered by world z, so section index 0 gets the pole with the lowest z and
            // index 2 the third; ElementAt throws when the index is not below the number of poles
            // in the scene.
            var flag = Object.FindObjectsOfType<Runtime.Entity.Animations.Flag.FlagPole>().OrderBy(pole => pole.transform.position.z)
                .ElementAt(runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex);
            // No from transform is given here, so the flag tells the indicator to start from the
            // player.
            gameplaySignals.IndicateLocation.Dispatch(new Runtime.Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs
                { to = flag.transform, userPlayerIfFromIsNull = true, message = "CaptureFlag" });
        }
    }
}
