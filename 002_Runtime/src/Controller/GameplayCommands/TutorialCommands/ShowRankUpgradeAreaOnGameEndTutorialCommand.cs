using System.Collections;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.TutorialModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class ShowRankUpgradeAreaOnGameEndTutorialCommand : BaseUpdaterCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        private HqBuildingVo _rankAreaBuildingVo;
        private int _requiredRankIndexToFinish;
        private IEnumerator TutorialRoutine()
        {
            // The level's end brings the next level in with the HQ built again: the indicator points at its rank area
            // once that level has started.
            var levelStarted = false;
            levelSignals.LevelStart.AddOnce(() => levelStarted = true);
            yield return new WaitUntil(() => levelStarted);
            gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs
                { to = runtimeHqModel.GetBuildingByType(BuildingType.RANK_AREA).gameObjectRef.transform, userPlayerIfFromIsNull = true, message = "RankArea" });

            // Polls once per frame and completes the tutorial only once the player has the rank it
            // asks for.
            while (playerModel.playerRankIndex < _requiredRankIndexToFinish)
            {
                yield return new WaitForEndOfFrame();
            }

            gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs { clear = true });
            tutorialModel.SetTutorialCompleted(TutorialType.SHOW_RANK_AREA,
                playerModel.currentLevelIndex);
        }

        protected override void OnInit()
        {
            // Read from the tutorial's custom parameter, which is expected to be an int.
            _requiredRankIndexToFinish =
                tutorialModel.GetTutorialCustomParamAsInt(
                    TutorialType.SHOW_RANK_AREA);
            Debug.LogWarning("_requiredLevelIndexToFinish " + _requiredRankIndexToFinish);
            Debug.LogWarning("RankUpgradeBuildingCount " + playerModel.playerRankIndex);
            // The HQ's rank area building.
            _rankAreaBuildingVo = runtimeHqModel.GetBuildingByType(BuildingType.RANK_AREA);
            // With the rank area locked there is nothing to show, so the tutorial completes at
            // once and no coroutine starts.
            // So too with the rank it asks for already reached.
            if (!_rankAreaBuildingVo.IsUnlocked || playerModel.playerRankIndex >= _requiredRankIndexToFinish)
            {
                tutorialModel.SetTutorialCompleted(TutorialType.SHOW_RANK_AREA,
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
