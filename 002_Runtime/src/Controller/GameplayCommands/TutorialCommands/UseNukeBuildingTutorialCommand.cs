using System.Collections;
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
            // Polls each frame until the headquarters holds a door handler of the nuke door type;
            // GetIndexOfObject returns -1 while none exists.
            int nukeDoorType = (int)FixedPlatformsType.NukeDoor;

            do
            {
                yield return null;
            }
            while (runtimeHqModel.GetIndexOfObject(typeof(IDoorHandler), nukeDoorType) == -1);

            // The listener is added only after the building exists, so a strike dealt earlier does
            // not complete this step.
            bool hasNukeFired = false;
            gameplaySignals.NukeStrikeDealtSignal.AddOnce(() => hasNukeFired = true);

            yield return new WaitUntil(() => hasNukeFired);

            OnComplete();
        }

        protected override void OnInit()
        {
            // The routine runs on the context object, so it stops if that object is disabled or
            // destroyed.
            Context.StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove()
        {
        }
    }
}
