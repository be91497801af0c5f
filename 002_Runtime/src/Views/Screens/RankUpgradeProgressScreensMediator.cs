using System.Linq;
using mvc.extensions;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Area;
using Runtime.Enums;
using Runtime.Model.Area;
using Runtime.Model.Headquarters;
using Runtime.Model.Rank;
using Runtime.Settings;
using Runtime.Signals;
using Sirenix.Serialization;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Screens
{
    public class RankUpgradeProgressScreensMediator : Mediator
    {
        [Inject]
        private RankUpgradeProgressScreensView _view { get; set; }

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        [Inject]
        private IRankDataModel rankDataModel { get; set; }

        [Inject]
        private GameplaySignals gameplaySignals { get; set; }

        [Inject]
        private CameraSignals cameraSignals { get; set; }

        private HqBuildingVo _rankArea;

        /// <summary>
        /// Reads both the current and the next rank, so the current index must be below the last
        /// entry of the names and icons lists.
        /// </summary>
        private void OnRankUpgraded()
        {
            var index = rankDataModel.GetCurrentRankIndex();

            _view.UpdateRankNames(rankDataModel.RanksNameSo.names[index],
                rankDataModel.RanksNameSo.names[index + 1]);

            print("update ranks");
            _view.UpdateRanks(rankDataModel.RanksIconSo.ranks[index],
                rankDataModel.RanksIconSo.ranks[index + 1]);
        }

        private void Update()
        {
            // Progress is the ratio of collected points to a fixed threshold; for example, 30 of
            // 120 gives a fill of 0.25.
            _view.UpdateProgress(rankDataModel.GetRankProgressValue() /
                                 (float) CharacterValues.CX_RANK_UPDATE_COLLECTION_POINT);
        }

        private void OnCameraPan(Transform obj)
        {
            // _rankArea is null if no building has type RANK, so this call needs one to exist.
            DrawingLineController.Instance.DrawLine(transform, _rankArea.UiPositionTransform,
                MaterialColors.WHITE);
            _view.canvasGroup.alpha = 1;
        }

        public override void OnRegister()
        {
            // Hidden until the first camera pan sets alpha back to 1.
            _view.canvasGroup.alpha = 0;
            // Fills in the rank names and icons right away rather than waiting for the first
            // upgrade signal.
            OnRankUpgraded();

            _rankArea =
                runtimeHqModel.BuildingVos.FirstOrDefault(vo =>
                    vo.HqDefaultBuildingTypes.Equals(HqBuildingTypes.RANK));


            gameplaySignals.OnRankUpgraded += OnRankUpgraded;
            cameraSignals.OnCameraPan += OnCameraPan;
        }

        public override void OnRemove()
        {
            gameplaySignals.OnRankUpgraded -= OnRankUpgraded;
            cameraSignals.OnCameraPan -= OnCameraPan;
        }
    }
}
