/*
 * Connects the rank progress screen to the headquarters, rank and player models. On register it
 * hides the view, fills in the current and next rank, looks up the rank area and subscribes to two
 * signals. A rank upgrade refreshes the labels and icons, and any camera pan shows the screen.
 * Update pushes the rank area's progress every frame, and OnRemove unsubscribes the same handlers.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Extensions;
using Runtime.Model.Player;
using Runtime.Model.Rank;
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
        private IPlayerModel playerModel { get; set; }

        [Inject]
        private GameplaySignals gameplaySignals { get; set; }

        [Inject]
        private CameraSignals cameraSignals { get; set; }

        /// <summary>
        /// Stays null until the headquarters model contains a rank area, and Update keeps retrying
        /// the lookup until it does.
        /// </summary>
        private HqBuildingVo _rankArea;

        private void OnRankUpgraded()
        {
            // The screen shows this rank and the one after it, so index 2 shows rank 2 leading to
            // rank 3.
            var index = playerModel.playerRankIndex;

            _view.UpdateRankNames(rankDataModel.GetRankName(index),
                rankDataModel.GetRankName(index + 1));

            print("update ranks");
            _view.UpdateRanks(rankDataModel.GetRankSprite(index),
                rankDataModel.GetRankSprite(index + 1));
        }

        private void Update()
        {
            // The rank area is in the model once the level has built the headquarters.
            if (_rankArea == null) _rankArea = runtimeHqModel.GetBuildingByType(BuildingType.RANK_AREA);
            if (_rankArea == null) return;
            // Progress is the rank area's progress toward its next level; for example, 30 of 120
            // paid gives a fill of 0.25.
            _view.UpdateProgress(_rankArea.NextLevelProgressRatio());
        }

        private void OnCameraPan(Transform target)
        {
            // Any pan makes the screen fully visible, and nothing in this class hides it again.
            _view.canvasGroup.alpha = 1;
        }

        public override void OnRegister()
        {
            // The screen starts hidden and stays that way until the first camera pan.
            _view.canvasGroup.alpha = 0;
            // Called directly so the labels show the current ranks before any upgrade signal
            // arrives.
            OnRankUpgraded();

            _rankArea = runtimeHqModel.GetBuildingByType(BuildingType.RANK_AREA);


            gameplaySignals.OnRankUpgraded.AddListener(OnRankUpgraded);
            cameraSignals.PanInOutToObject.AddListener(OnCameraPan);
        }

        public override void OnRemove()
        {
            gameplaySignals.OnRankUpgraded.RemoveListener(OnRankUpgraded);
            cameraSignals.PanInOutToObject.RemoveListener(OnCameraPan);
        }
    }
}
