/*
 * Shows one of three hints on the rank area building. Initialisation finds the building and reads
 * the required rank from the level config, then subscribes to rank upgrades and shows the first
 * hint. After that the hint is re-evaluated immediately on each rank upgrade and at most once per
 * second from the update loop. OnRemove drops the subscription that OnInit added.
 */
using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateRankAreaHintsUpdaterCommand : BaseUpdaterCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        private RankAreaHqBuildingMono _rankAreaHqBuildingMono;
        /// <summary>
        /// This default is kept unless the cycled level config gives a positive requirement.
        /// </summary>
        private int _requiredRankToFinishLevel = 35;
        /// <summary>
        /// Holds the Time.time of the last periodic re-check, which throttles OnUpdate.
        /// </summary>
        private float _lastCheckTime;

        /// <summary>
        /// The rank area hints at the next step: rank up, then kill every enemy, then take the flag.
        /// </summary>
        private void UpdateRankHints()
        {
            // The field is null when there is no rank area building or its Mono is not a
            // RankAreaHqBuildingMono, so no hint is shown.
            if (_rankAreaHqBuildingMono == null) return;
            // The comparison is strict. With the requirement at 35, rank index 34 still shows the
            // upgrade hint, while 35 moves on to the enemy check.
            if (playerModel.playerRankIndex < _requiredRankToFinishLevel) _rankAreaHqBuildingMono.EnableUpgradeRoot();
            else if (!runtimeLevelDataModel.runtimeLevelDataVo.allEnemyUnitsAreDead) _rankAreaHqBuildingMono.EnableKillAllRoot();
            else _rankAreaHqBuildingMono.EnableGotoFlagRoot();
        }

        protected override void OnUpdate()
        {
            // The field starts at 0, so the first periodic check runs once Time.time reaches 1
            // second, and then roughly every second after that.
            if (UnityEngine.Time.time - _lastCheckTime < 1f) return;
            _lastCheckTime = UnityEngine.Time.time;
            UpdateRankHints();
        }
        private void OnRankUpgraded()
        {
            UpdateRankHints();
        }

        protected override void OnInit()
        {
            _rankAreaHqBuildingMono = runtimeHqModel.GetBuildingByType(BuildingType.RANK_AREA)?.Mono as RankAreaHqBuildingMono;
            var levelVo = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex);
            if (levelVo.requiredRankToFinishLevel > 0) _requiredRankToFinishLevel = levelVo.requiredRankToFinishLevel;
            // This listener must be removed in OnRemove, or the handler keeps firing after the
            // command is gone.
            gameplaySignals.OnRankUpgraded.AddListener(OnRankUpgraded);
            UpdateRankHints();
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnRankUpgraded.RemoveListener(OnRankUpgraded);
        }
    }
}
