/*
 * Marks the use-nuke tutorial complete for the current level once the nuke building is unlocked
 * and a nuke has then exploded. OnInit starts the coroutine. It first waits for the unlock, then
 * subscribes once to OnNukeExploded, and waits until that handler sets its flag.
 */
using System.Collections;
using Runtime.Enums;
using Runtime.Model;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model.TutorialModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class UseNukeBuildingTutorialCommand : BaseUpdaterCommand
    {
        [Inject] private ITutorialModel tutorialModel { get; set; }

        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }

        private IEnumerator TutorialRoutine()
        {
            // Polls each frame until the headquarters' nuke building is unlocked.
            do
            {
                yield return null;
            }
            while (runtimeHqModel.GetBuildingByType(BuildingType.NUKE_BUILDING)?.IsUnlocked != true);

            bool hasNukeFired = false;
            // The subscription starts only after the unlock, so explosions before that point are
            // not counted.
            gameplaySignals.OnNukeExploded.AddOnce(() => hasNukeFired = true);

            yield return new WaitUntil(() => hasNukeFired);

            // The level index is read when the tutorial completes, not when the routine started.
            tutorialModel.SetTutorialCompleted(TutorialType.USE_NUKE, playerModel.currentLevelIndex);
        }

        protected override void OnInit()
        {
            // The routine runs on the update provider.
            StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove()
        {
        }
    }
}
