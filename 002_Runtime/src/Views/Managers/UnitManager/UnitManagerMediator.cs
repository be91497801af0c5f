using Runtime.Enums;
using Runtime.Signals;
using Runtime.Views.Managers.UnitManager;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Managers.UnitManager
{
    /// <summary>
    /// Registers no signal listeners; the injected view and signals are not used by this mediator.
    /// </summary>
    public class UnitManagerMediator : Mediator
    {
        [Inject]
        private UnitManagerView view { get; set; }

        [Inject]
        private ModelSignals modelSignals { get; set; }

        [Inject]
        private GameplaySignals gameplaySignals { get; set; }

        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }
    }
}
