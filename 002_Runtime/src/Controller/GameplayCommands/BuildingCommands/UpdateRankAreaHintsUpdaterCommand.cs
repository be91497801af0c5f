using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Updater command for the rank-area hints; it works through the OnInit, OnUpdate and OnRemove
    /// hooks of its base class.
    /// </summary>
    public class UpdateRankAreaHintsUpdaterCommand : BaseUpdaterCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        private RankAreaHqBuildingMono _rankAreaHqBuildingMono;
        /// <summary>
        /// Rank the player needs to finish the level; it starts at 35 unless changed elsewhere in
        /// this class.
        /// </summary>
        private int _requiredRankToFinishLevel = 35;
        /// <summary>
        /// Time of the last hint check, kept so OnUpdate can tell how long has passed since then.
        /// </summary>
        private float _lastCheckTime;

        private void UpdateRankHints()
        {
        }
        protected override void OnUpdate()
        {
        }
        /// <summary>
        /// Handler for a rank upgrade; OnInit and OnRemove are the hooks where it is attached and
        /// detached.
        /// </summary>
        private void OnRankUpgraded()
        {
        }
        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }
    }
}
