using System.Collections;
using Runtime.Data.ValueObject;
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
            // Polls once per frame and completes the tutorial only once the rank building no
            // longer reports as unlocked.
            while (runtimeHqModel.CheckHqBuildingIsUnlocked(_rankAreaBuildingVo.ID))
            {
                yield return new WaitForEndOfFrame();
            }

            tutorialModel.CompleteFromClient(TutorialModel.GameplayTutorials
                .ShowRankUpgradeAreaOnGameEndTutorial);
        }

        protected override void OnInit()
        {
            // Read from the tutorial's custom parameter, which is expected to be an int.
            _requiredRankIndexToFinish =
                tutorialModel.GetTutorialCustomParamAsInt(TutorialModel.GameplayTutorials
                    .ShowRankUpgradeAreaOnGameEndTutorial);
            Debug.LogWarning("_requiredLevelIndexToFinish " + _requiredRankIndexToFinish);
            Debug.LogWarning("RankUpgradeBuildingCount " + playerModel.GetPlayerData().RankData.RankIndex);
            // The building is looked up by the enum name of HqBuildingType.Rank, so its ID must
            // match that string.
            _rankAreaBuildingVo = runtimeHqModel.GetUpgradedBuildingVoById(HqBuildingType.Rank.ToString());
            // With the rank area locked there is nothing to show, so the tutorial completes at
            // once and no coroutine starts.
            if (!runtimeHqModel.CheckHqBuildingIsUnlocked(_rankAreaBuildingVo.ID))
            {
                tutorialModel.CompleteFromClient(TutorialModel.GameplayTutorials
                    .ShowRankUpgradeAreaOnGameEndTutorial);
                return;
            }

            StartCoroutine(TutorialRoutine());
        }

        protected override void OnRemove()
        {
        }
    }
}
