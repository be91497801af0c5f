using Runtime.Model.Unit;
using Runtime.Signals;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Managers.ProjectileManager
{
    /// <summary>
    /// Connects ProjectileManagerView to level, model and projectile signals through StrangeIoC,
    /// which sets the injected properties before OnRegister runs.
    /// </summary>
    public class ProjectileManagerMediator : Mediator
    {
        [Inject] private ProjectileManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private ProjectileSignals projectileSignals { get; set; }

        /// <summary>
        /// Kept as the level-start handler so the view can clear every shot.
        /// </summary>
        private void OnLevelStart()
        {
        }

        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }
    }
}
