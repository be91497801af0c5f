using Runtime.Controller.GameplayCommands;
using Runtime.Data.ValueObject;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using strange.extensions.injector;

namespace Runtime.Controller.AnalyticsCommands
{
    /// <summary>
    /// Background updater that groups enemy deaths happening outside combat into one analytics
    /// event.
    /// </summary>
    public class EnemyDeadNonCombatLogger : BaseUpdaterCommand
    {
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private IGameModel model { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelData { get; set; }

        /// <summary>
        /// Pending state: whether deaths await sending, when the latest died, and how many deaths
        /// since the last flush.
        /// </summary>
        private bool _isDirty;
        private float _lastDeadEnemyTime;
        private int _deadEnemyCount;

        private void OnUnitDied(UnitVo obj)
        {
        }

        private void Flush()
        {
        }

        protected override void OnUpdate()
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
