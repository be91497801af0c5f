namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    using System.Collections;
    using System.Linq;
    using Data.UnityObject;
    using DG.Tweening;
    using Model.Player;
    using Model.TutorialModel;
    using Model.Unit;
    using Runtime.Data.ValueObject;
    using Runtime.Enums;
    using Runtime.Signals;
    using UnityEngine;

    /// <summary>
    /// Tutorial step that marks the tutorial started and, once the flag the location indicator points at is captured,
    /// takes the indicator away and records the tutorial's completion.
    /// </summary>
    public class ShowFlagTutorialCommand : BaseUpdaterCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        
        private UnitVo _player;

        private IEnumerator TutorialRoutine()
        {
            // The flag is captured when its section completes.
            var flagCaptured = false;
            levelSignals.OnSectionComplete.AddOnce(() => flagCaptured = true);

            // The player's unit.
            _player = runtimeUnitModel
                                      .GetPlayer();

            tutorialModel.TutorialStates.Value = TutorialStates.Started;

            float elapsedTime = 0.0f;
            // Waits for GotoBased in 0.5 s steps but gives up after 2.5 s, so the flag always
            // appears within about five checks.
            while (tutorialModel.ArrowPointerSignal.GotoBased == false && elapsedTime < 2.5f)
            {
                yield return new WaitForSeconds(0.5f);
                elapsedTime += 0.5f;
            }

            yield return new WaitUntil(() => flagCaptured);
            gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs { clear = true });
            tutorialModel.SetTutorialCompleted(TutorialType.SHOW_FLAG, playerModel.currentLevelIndex);
        }

        protected override void OnInit()
        {
            StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove() { }
    }
}
