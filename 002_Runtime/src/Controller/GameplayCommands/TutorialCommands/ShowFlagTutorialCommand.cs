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
    using Runtime.Entity.Animations.Flag;
    using Runtime.Enums;
    using Runtime.Signals;
    using UnityEngine;

    /// <summary>
    /// Tutorial step that waits for a flag unit, marks the tutorial started, then pops the flag
    /// into view at a fixed spot.
    /// </summary>
    public class ShowFlagTutorialCommand : BaseUpdaterCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        
        private UnitVo _flagUnit;
        private UnitVo _player;

        private IEnumerator TutorialRoutine()
        {
            // First is only safe after this wait, since it throws when no flag unit exists.
            yield return new WaitUntil(() => runtimeUnitModel.AllUnits.Any(vo => vo.unitType == UnitType.Flag));
            
            _flagUnit = runtimeUnitModel.AllUnits
                                        .First(vo => vo.unitType == UnitType.Flag);
            
            // The player's unit, once the flag is there.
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

            _flagUnit.RuntimeTransform.GetComponent<FlagController>().tutorialChopFloatingEnabled = false;
            // The death sequence is killed before scale and position are reset so its tween cannot
            // overwrite them.
            _flagUnit.DeathSequence.Kill();
            _flagUnit.RuntimeTransform.localScale = new Vector3(0, 0, 0);
            _flagUnit.RuntimeTransform.localPosition = new Vector3(17.3f, -0.65f, 0);
            // Scaling from zero to 1.5 over 0.5 s with OutBack overshoots slightly before
            // settling.
            _flagUnit.RuntimeTransform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack);

            yield break;
        }

        protected override void OnInit()
        {
            StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove() { }
    }
}
