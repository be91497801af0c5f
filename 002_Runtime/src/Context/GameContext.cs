/*
 * Sets up the game's root context. mapBindings binds every model interface and every signal group
 * as a cross-context singleton, then wires the game, ad and purchase signals to their commands.
 * Launch and the pause and quit handlers dispatch on the stored _gameSignals, so mapBindings must
 * run before them. The purchase-restore handler clears the no-ads flag and dispatches
 * UpdatedPurchases, and the bindings route that signal to the banner-visibility command.
 */
using MVC.Base.Runtime.Concrete.Context;
using Runtime.Context;
using Runtime.Model.IAP;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.Purchasing;
using WelbeDex.Utilities;
using WelbeDex.Services;
using System.Collections.Generic;
using Runtime.Controller;
using Runtime.Controller.AdCommands;
using Runtime.Controller.GameplayCommands;
using Runtime.Controller.IAPCommands;
using Runtime.Controller.SceneCommands;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.PrefabModel;
using Runtime.Model.Rank;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.SceneContextModel;
using Runtime.Model.SoundModel;
using Runtime.Model.TutorialModel;
using Runtime.Model.Unit;
using Runtime.Model.Unlock;
using Runtime.Model.Upgrade;

namespace Runtime.Context
{
    public class GameContext : MVCContext
    {
        /// <summary>
        /// Set in mapBindings. Launch, OnApplicationPause and OnApplicationQuit dereference it
        /// without a check.
        /// </summary>
        private GameSignals _gameSignals;
        private IAPSignals _IAPSignals;
        /// <summary>
        /// Only assigned inside AndroidPurchasesRestored, on first use.
        /// </summary>
        private IIAPModel _iapModel;
        /// <summary>
        /// The models and the signal groups are bound here once, across contexts, so the level and UI contexts share the
        /// same instances; then the game-wide commands: scenes and contexts, ads and purchases.
        /// </summary>
        protected override void mapBindings()
        {
            // ToSingleton with CrossContext gives one instance per interface, which every
            // context's injector hands out, so a change made through a model in one context is
            // seen in all of them.
            injectionBinder.Bind<IAnalyticsModel>().To<AnalyticsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBuildingUnlockHistoryModel>().To<BuildingUnlockHistoryModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEntityDataModel>().To<EntityDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IHqPriceConfigModel>().To<HqPriceConfigModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IHqUnlockConfigModel>().To<HqUnlockConfigModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IIAPModel>().To<IAPModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelConfigDataModel>().To<LevelConfigDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPrefabModel>().To<PrefabModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRankDataModel>().To<RankDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRuntimeBuildingModel>().To<RuntimeBuildingModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRuntimeHqModel>().To<RuntimeHqModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRuntimeLevelDataModel>().To<RuntimeLevelDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRuntimeUnitModel>().To<RuntimeUnitModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRuntimeUpgradeModel>().To<RuntimeUpgradeModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneContextModel>().To<SceneContextModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISoundModel>().To<SoundModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITutorialModel>().To<TutorialModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IUnitStackModel>().To<UnitStackModel>().ToSingleton().CrossContext();

            // Signal groups are bound as concrete classes with no interface; these are the same
            // objects that the ad and purchase commands get injected.
            injectionBinder.Bind<AdSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<AnalyticsSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<CameraSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<DebuggerSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameplaySignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAPSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<InputSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<LevelSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<ModelSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<MountSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProjectileSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<TutorialSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<UISignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppConfigSetSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIInitSignal>().ToSingleton().CrossContext();

            // GetInstance must come after the Bind calls above. Because the bindings are
            // singletons, these are the same instances other contexts dispatch on, so the command
            // bindings below fire for those dispatches.
            _gameSignals = injectionBinder.GetInstance<GameSignals>();
            _IAPSignals = injectionBinder.GetInstance<IAPSignals>();
            var adSignals = injectionBinder.GetInstance<AdSignals>();
            // Two commands are bound to StartGame, so the single Dispatch in Launch runs both.
            commandBinder.Bind(_gameSignals.StartGame).To<StartGameCommand>().To<LoadInitialContextCommand>();
            commandBinder.Bind(_gameSignals.LoadScene).To<LoadSceneCommand>();
            commandBinder.Bind(_gameSignals.UnloadScene).To<UnloadSceneCommand>();
            commandBinder.Bind(_gameSignals.OnSceneLoaded).To<ContextCompletedCommand>();
            commandBinder.Bind(_gameSignals.OnContextDone).To<LoadNextContextCommand>();
            commandBinder.Bind(adSignals.SetBanner).To<SetBannerCommand>();
            commandBinder.Bind(adSignals.UpdateBannerVisibility).To<UpdateBannerVisibilityCommand>();
            commandBinder.Bind(adSignals.ShowRewarded).To<ShowRewardedCommand>();
            commandBinder.Bind(_IAPSignals.PurchaseNoAds).To<PurchaseNoAdsCommand>();
            commandBinder.Bind(_IAPSignals.RestorePurchases).To<RestorePurchasesCommand>();
            // UpdatedPurchases and adSignals.UpdateBannerVisibility both lead to
            // UpdateBannerVisibilityCommand, so any purchase update re-checks whether the banner
            // shows.
            commandBinder.Bind(_IAPSignals.UpdatedPurchases).To<UpdateBannerVisibilityCommand>();
        }

        /// <summary>
        /// Starts the game: the first context's scene is loaded.
        /// </summary>
        public override void Launch()
        {
            _gameSignals.StartGame.Dispatch();
        }

        public override void OnRemove()
        {
           
        }

       

        void AndroidPurchasesRestored(List<Product> products)
        {
            
            // The Firebase check comes before the null test, so it runs even when products is
            // null; Initialize is called only when the instance id equals that exact string.
            if (ManagerFacade.GetManager<RunFirebaseManager>().FirebaseInstanceId == "Firebase Null")
            {
                ManagerFacade.GetManager<RunFirebaseManager>().Initialize();
            }

            // A null list leaves the no-ads flag and the banner untouched.
            if (products == null)
                return; // invalid params

            // The fields are resolved from injectionBinder only while still null and are reused
            // afterwards.
            _IAPSignals ??= injectionBinder.GetInstance<IAPSignals>();
            _iapModel ??= injectionBinder.GetInstance<IIAPModel>();
            // Any non-null list, empty or not, sets the flag to false. The dispatch below then
            // reaches UpdateBannerVisibilityCommand, which shows the banner while the flag reads
            // false.
            _iapModel.SetNoAdsPurchased(false);
            


            _IAPSignals.UpdatedPurchases.Dispatch();
        }
        
        
        
        
        
        
        
        public void OnApplicationPause(bool isPaused)
        {
            // Passes the pause state unchanged to the listeners of OnApplicationPause.
            _gameSignals.OnApplicationPause.Dispatch(isPaused);
        }
        
        public void OnApplicationQuit()
        {
            _gameSignals.OnApplicationExit.Dispatch();
        }
    }
    
   
}
