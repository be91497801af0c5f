/*
 * Runs the airport tutorial step. If the HQ airport building is locked, the step is marked
 * completed at once; otherwise a coroutine waits for the current player to attach a plane mount
 * and then completes it. Both paths record completion against the player's current level index.
 */
using System.Collections;
using Runtime.Entity;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model.TutorialModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class UseAirportBuildingTutorialCommand : BaseUpdaterCommand
    {
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }

        /// <summary>
        /// Waits until the player boards a mount of type PLANE, then completes the tutorial.
        /// </summary>
        private IEnumerator TutorialRoutine()
        {
            var hasEnteredPlane = false;
            // The listener only sets a flag, which the loop below polls once per frame. Mounts of
            // any other type leave the flag false.
            mountSignals.OnAttachCurrentPlayerMount.AddListener(mountBase =>
            {
                if (mountBase.mountType == MountType.PLANE)
                {
                    hasEnteredPlane = true;
                }
            });

            while (!hasEnteredPlane)
            {
                yield return new WaitForEndOfFrame();
            }

            tutorialModel.SetTutorialCompleted(TutorialType.USE_AIRPORT,
                playerModel.currentLevelIndex);
        }
        
        protected override void OnInit()
        {
            // A locked airport building ends the step immediately, and no coroutine starts.
            if (!runtimeHqModel.GetBuildingByType(BuildingType.AIRPORT_BUILDING).IsUnlocked)
            {
                tutorialModel.SetTutorialCompleted(TutorialType.USE_AIRPORT,
                    playerModel.currentLevelIndex);
                return;
            }

            StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove()
        {
        }
    }
}
