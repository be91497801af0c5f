using MVC.Base.Runtime.Concrete.Context;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Runtime.Signals;
using Runtime.Model.IAP;

namespace Runtime.Context
{
    public class LevelContext : MVCContext
    {
        private LevelSignals          _levelSignals;
        private GameplaySignals       _gameplaySignals;
        private ModelSignals          _modelSignals;
        private MountSignals          _mountSignals;
        private GameSignals           _gameSignals;
        private AdSignals             _adSignals;
        private TutorialSignals       _tutorialSignals;
        private UISignals             _uiSignals;
        private IAPSignals            _iapSignals;
        private DebuggerSignals       _debuggerSignals;
        private Model.IAP.IIAPModel     _iapModel;

        /// <summary>
        /// Runs after base.mapBindings so the app-config signal is dispatched only once the base
        /// mappings exist.
        /// </summary>
        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.GetInstance<AppConfigSetSignal>().Dispatch();
        }

        
        public override void Launch()
        {
            // Signal instances are resolved before base.Launch, so they are already held when
            // launch starts.
            _levelSignals = injectionBinder.GetInstance<LevelSignals>();
            _gameplaySignals = injectionBinder.GetInstance<GameplaySignals>();
            _modelSignals = injectionBinder.GetInstance<ModelSignals>();
            _mountSignals = injectionBinder.GetInstance<MountSignals>();
            _gameSignals = injectionBinder.GetInstance<GameSignals>();
            _adSignals = injectionBinder.GetInstance<AdSignals>();
            _tutorialSignals = injectionBinder.GetInstance<TutorialSignals>();
            _uiSignals = injectionBinder.GetInstance<UISignals>();
            _iapSignals = injectionBinder.GetInstance<IAPSignals>();
            _debuggerSignals = injectionBinder.GetInstance<DebuggerSignals>();
            base.Launch();
            
        }
        
        private void AdManagerOnOnConsentScreenVisibilityChanged(bool isVisible)
        {
        }

        public override void OnRemove()
        {
           
        }
    }
}
