/*
 * Wires the level's signals to command chains and its manager views to mediators, then starts the
 * level. mapBindings fetches the signal groups, binds each signal to one or more commands, pairs
 * the manager views with mediators and registers the debug model as a singleton. It ends by
 * dispatching AppConfigSetSignal so the pool gets initialised. Launch caches the signal groups and
 * runs the base launch. It then puts the debug model's options on SRDebugger's panel and
 * dispatches InitializeCurrentLevel, which sets the bound loading pipeline going.
 */
using MVC.Base.Runtime.Concrete.Context;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Runtime.Signals;
using Runtime.Model.IAP;
using Runtime.Controller;
using Runtime.Controller.AdCommands;
using Runtime.Controller.AnalyticsCommands;
using Runtime.Controller.GameplayCommands;
using Runtime.Controller.GameplayCommands.BuildingCommands;
using Runtime.Controller.GameplayCommands.CombatHandlers;
using Runtime.Controller.GameplayCommands.CurrencyCommands;
using Runtime.Controller.GameplayCommands.HandlerCommands;
using Runtime.Controller.GameplayCommands.MountCommands;
using Runtime.Controller.GameplayCommands.PlayerRankCommands;
using Runtime.Controller.GameplayCommands.RewardedCommands;
using Runtime.Controller.GameplayCommands.SpecialEventCommands;
using Runtime.Controller.GameplayCommands.TutorialCommands;
using Runtime.Controller.GameplayCommands.VehicleCommands;
using Runtime.Controller.LevelCommands;
using Runtime.Views.Managers.BuildingManager;
using Runtime.Views.Managers.CameraManager;
using Runtime.Views.Managers.ClusterManager;
using Runtime.Views.Managers.Player;
using Runtime.Views.Managers.ProjectileManager;
using Runtime.Views.Managers.SoundManager;
using Runtime.Views.Managers.StackerManager;
using Runtime.Views.Managers.UnitManager;

namespace Runtime.Context
{
    public class LevelContext : MVCContext
    {
        /// <summary>
        /// Signal groups are cached in Launch from the injection binder, while mapBindings works
        /// from its own locals.
        /// </summary>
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
        /// Base bindings run first so these are added on top of them. Each
        /// Bind(...).To&lt;A&gt;().To&lt;B&gt;() attaches several commands to one signal in the
        /// written order. A few signals appear in more than one Bind call, so check all of them
        /// before changing what a signal triggers.
        /// </summary>
        protected override void mapBindings()
        {
            base.mapBindings();

            // These locals are used only for binding; the same groups are fetched again into the
            // fields in Launch.
            var level = injectionBinder.GetInstance<LevelSignals>();
            var gameplay = injectionBinder.GetInstance<GameplaySignals>();
            var model = injectionBinder.GetInstance<ModelSignals>();
            var mount = injectionBinder.GetInstance<MountSignals>();
            var game = injectionBinder.GetInstance<GameSignals>();
            var tutorial = injectionBinder.GetInstance<TutorialSignals>();
            var debugger = injectionBinder.GetInstance<DebuggerSignals>();

            // This must be bound before the signal is dispatched at the end of this method, or
            // InitPoolCommand would not run.
            commandBinder.Bind<AppConfigSetSignal>().To<InitPoolCommand>();
            // Pause, exit and an explicit SaveLevel all go through SaveGameCommand, so the three
            // paths share one save routine.
            commandBinder.Bind(game.OnApplicationPause).To<SaveGameCommand>();
            commandBinder.Bind(game.OnApplicationExit).To<SaveGameCommand>();
            commandBinder.Bind(level.SaveLevel).To<SaveGameCommand>();

            // The level pipeline: the saved game, the level to play, the HQ, the player and the enemies; the level
            // scene's load then initialises the level and starts it.
            commandBinder.Bind(level.InitializeCurrentLevel).To<LoadGameCommand>().To<ValidatePlayerLevelCommand>()
                .To<SetCurrentLevelToLoadLevelCommand>().To<LoadHeadQuartersFromConfig>().To<RecoverHqBuildingsCommand>()
                .To<ApplyStartingMoneyToDispenserCommand>().To<GeneratePlayerFromConfig>().To<InitializeLevelCommand>()
                .To<LoadLevelSceneCommand>();
            // Enemy data is generated when the level config is loaded, outside the
            // InitializeCurrentLevel chain.
            commandBinder.Bind(level.OnLevelConfigLoaded).To<GenerateEnemyDataFromConfig>();
            // After initialisation the HQ buildings and unlock visuals are refreshed and the
            // player's weapon is set from the ammo building. The weapon command also runs when an
            // HQ building's level changes.
            commandBinder.Bind(level.OnLevelInitialized).To<UpdateAllHqBuildingCommand>().To<UpdateVisualsForAllUnlockLevelCommand>()
                .To<ApplyGroundProgressRectangleColorToAllBuildingsCommand>().To<ChangePlayerWeaponUsingAmmoBuildingCommand>();
            // HQ overrides and any mount are reset and the player is placed on the HQ before the
            // start is logged and LevelStartCommand runs.
            commandBinder.Bind(level.LevelStart).To<ResetHqBuildingsCustomOverrideCommand>().To<ClearAnyMountIfPresentCommand>()
                .To<SetPlayerPositionOnHqCommand>().To<LevelStartLog>().To<LevelStartCommand>();
            // This one chain starts the updater, logger and interactable-handler commands
            // together; a new updater or handler is added by appending it here.
            commandBinder.Bind(level.StartHandlers).To<ShowInterstitialUpdaterCommand>().To<CurrencyChangeLogger>()
                .To<EnemyDeadNonCombatLogger>().To<InteractionLogger>().To<SpawnerBuildingsUpdaterCommand>()
                .To<StackedUnitsReAlignerUpdaterCommand>().To<LifeSaverUpdaterCommand>().To<ManageDeadUnitsUpdaterCommand>()
                .To<DropBoxUpdaterCommand>().To<MortarBuildingUpdaterCommand>().To<UpdateRankAreaHintsUpdaterCommand>()
                .To<FriendlyHelicopterUpdaterCommand>().To<CurrencySaverUpdaterCommand>().To<PlaneMountRtbUpdaterCommand>()
                .To<AirportBuildingUpdaterCommand>()
                .To<HandleAirportPlaneInteractableCommand>().To<HandleAmmoProducerInteractableCommand>()
                .To<HandleChargeAreaInteractableCommand>().To<HandleDispenserInteractableCommand>()
                .To<HandleDogTagInteractableCommand>().To<HandleDropBoxInteractableCommand>()
                .To<HandleEnemyFlagInteractableCommand>().To<HandleExchangeInteractableCommand>()
                .To<HandleHealInteractableCommand>().To<HandleMedicTentGetSoldiersInteractableCommand>()
                .To<HandleMountPurchaseInteractableCommand>().To<HandleNukeTriggerAreaInteractableCommand>()
                .To<HandleStorageBoxDepositInteractableCommand>().To<HandleStorageBoxWithdrawInteractableCommand>()
                .To<HandleUpgradeSlotInteractableCommand>();
            // The success command runs before its log entry, and failure has no log binding.
            commandBinder.Bind(level.LevelSuccess).To<LevelSuccessCommand>().To<LevelSuccessLog>();
            commandBinder.Bind(level.LevelFail).To<LevelFailCommand>();
            // Completing a section hands grounded tags to the dispenser, hides the flag hint and
            // starts the HQ move animation. Loading the next section repositions the HQ buildings
            // and units and shows the hint again.
            commandBinder.Bind(level.OnSectionComplete).To<SectionCompletedCommand>().To<SectionCompleteLog>()
                .To<TransferGroundedTagsToDispenserCommand>().To<HideCaptureEnemyFlagHintCommand>().To<MoveHqAnimationCommand>();
            // Section positions are set before they are applied, and stacked units are teleported
            // before all units move to their stack positions.
            commandBinder.Bind(level.OnNewSectionLoaded).To<SectionStartLog>().To<SetHqBuildingSectionPositionsCommand>()
                .To<ApplyHqBuildingSectionPositionsCommand>().To<ResetHqBuildingsCommand>()
                .To<TeleportStackedUnitsToCorrectPositionsCommand>()
                .To<MoveAllUnitsToCorrectStackPositionCommand>().To<ShowCaptureEnemyFlagHintCommand>();
            // The wounded are laid on the medic tent's stretchers once the HQ stands grown at its new place.
            commandBinder.Bind(gameplay.OnHqTransferAnimEnded).To<TeleportWoundedSoldiersToCorrectPositionCommand>();
            // This is the teardown before the next level: debug options are unregistered, runtime
            // models and the pool cleared, managers disabled and the scene unloaded, then the
            // rate-us screen shows. UIContext binds the same signal to ClearUICommand.
            commandBinder.Bind(level.ReadyToSwitchNextLevel).To<SROptionsUnRegisterModelCommand<Model.SRDebuggerModel>>()
                .To<ClearRunTimeDataModelsCommand>().To<ClearPoolCommand>()
                .To<DisableAllManagersCommand>().To<UnloadLevelSceneCommand>().To<ShowRateUsScreenCommand>();
            // Debug panel actions. SpawnAirSupportCommand is also bound to
            // gameplay.SpawnAirSupport under the rewarded offers.
            commandBinder.Bind(debugger.OnSwitchLevelClick).To<DebugSwitchLevelCommand>();
            commandBinder.Bind(level.SetTempLevel).To<SetTempLevelCommand>();
            commandBinder.Bind(debugger.OnSpawnAirSupportClick).To<SpawnAirSupportCommand>();

            // Combat.
            commandBinder.Bind(gameplay.StartCombat).To<StartCombatCommand>();
            // OnCombatStarted is bound again under the rewarded offers, to
            // ShowAirSupportRewardedScreenCommand.
            commandBinder.Bind(gameplay.OnCombatStarted).To<CombatStartedCommand>().To<CombatStartedLog>();
            commandBinder.Bind(gameplay.OnCombatDone).To<CombatFinishedCommand>();
            commandBinder.Bind(gameplay.OnCombatFinishStatistics).To<CombatStatisticsLog>();
            // Entering idle puts enemies in their idle state and clears friendly combat units that
            // are not in a stack.
            commandBinder.Bind(gameplay.OnIdleStarted).To<IdleStartCommand>().To<SetEnemyIdleStateCommand>()
                .To<ClearFriendlyNonStackCombatUnitsCommand>();
            // The player's death also kills the current mount.
            commandBinder.Bind(gameplay.OnPlayerDied).To<PlayerDiedCommand>().To<KillPlayerCurrentMountCommand>();
            commandBinder.Bind(model.OnGameStatusChanged).To<SetFriendlyLayerCollisionCommand>();

            // Buildings, units and ranks.
            commandBinder.Bind(gameplay.UpgradeHqBuilding).To<UpgradeHqBuildingCommand>();
            // An HQ building level change updates slot, building and exchange visibility, the tank
            // stacker, rank sync, mounts and the ammo weapon, and ends with the ammo upgrade
            // tutorial.
            commandBinder.Bind(model.OnHqBuildingLevelUpdated).To<UpdateBuildingUpgradeSlotVisibilityCommand>()
                .To<UpgradeTankStackerCommand>().To<SyncPlayerRankWithRankAreaCommand>().To<UpdateBuildingVisibilityCommand>()
                .To<UpdatePlayerMountCommand>().To<ChangePlayerWeaponUsingAmmoBuildingCommand>()
                .To<UpdateStatueBuildingAvailabilityCommand>().To<UpdateExchangeBuildingVisibilityCommand>()
                .To<EnableMountCommand>().To<CheckMountBuildingAvailableMountCommand>().To<ShowAmmoUpgradeTutorialCommand>();
            commandBinder.Bind(model.OnHqBuildingUpdated).To<OverrideAirportBuildingLevelCommand>().To<OverrideNukeBuildingLevelCommand>()
                .To<SpawnLifeSaverUnitsCommand>();
            commandBinder.Bind(gameplay.OnNewBuildingUnlocked).To<PanToNewUnlockedBuilding>();
            commandBinder.Bind(gameplay.SpawnerBuildingSpawn).To<SpawnUnitFromSpawnerBuildingCommand>();
            // A spawned unit joins its stack before it is sent to the ammo building.
            commandBinder.Bind(gameplay.OnSpawnerBuildingUnitSpawned).To<AddUnitToCorrectStackCommand>()
                .To<MoveUnitToAmmoBuildingCommand>();
            commandBinder.Bind(model.OnUnitUpdated).To<MoveUnitToCorrectStackPositionCommand>();
            // A rank upgrade brings the soldier stack and storage level up to the new rank, then
            // refreshes building visibility and visuals. UpdateBuildingVisibilityCommand also runs
            // on HQ level changes.
            commandBinder.Bind(gameplay.OnRankUpgraded).To<UpgradeSoldierStackBasedOnPlayerRankCommand>()
                .To<SyncStorageLevelWithPlayerRankCommand>().To<UpdateBuildingVisibilityCommand>()
                .To<UpdateBuildingVisualsForUnlockLevelCommand>().To<UpdateRankAreaVisualsCommand>();
            commandBinder.Bind(gameplay.PlayRankUpgradedAnimation).To<PlayRankUpgradeAnimationsCommand>();

            // Mounts, special items and rewarded offers.
            commandBinder.Bind(mount.AttachCurrentPlayerMount).To<AttachPlayerCurrentMountCommand>();
            commandBinder.Bind(mount.DetachCurrentPlayerMount).To<DetachPlayerCurrentMountCommand>();
            commandBinder.Bind(mount.OnAttachCurrentPlayerMount).To<PlaneEnterLog>();
            commandBinder.Bind(mount.OnMountPurchased).To<MountPurchaseLog>();
            // Losing a mount runs the generic kill, then the plane-specific one, then parachutes
            // the player back to base.
            commandBinder.Bind(mount.OnMountKilled).To<MountKilledCommand>().To<PlaneMountKilledCommand>()
                .To<ParachutePlayerBackToBaseCommand>();
            commandBinder.Bind(gameplay.OnPlaneUIReadyClick).To<AttachAircraftMountToPlayerCommand>();
            commandBinder.Bind(gameplay.FireNuke).To<FireNukeCommand>();
            commandBinder.Bind(gameplay.OnNukeUIReadyClick).To<InstantFireNukeCommand>();
            commandBinder.Bind(gameplay.OnNukeFired).To<NukeFireLog>();
            // AnalyticsSignals is fetched inline because it is used only for this binding.
            commandBinder.Bind(injectionBinder.GetInstance<AnalyticsSignals>().OnMedicInteracted).To<MedicInteractedLog>();
            commandBinder.Bind(gameplay.OnCombatStarted).To<ShowAirSupportRewardedScreenCommand>();
            commandBinder.Bind(gameplay.OnReleaseStarted).To<RewardedAirSupportCommand>();
            commandBinder.Bind(gameplay.SpawnAirSupport).To<SpawnAirSupportCommand>();
            commandBinder.Bind(gameplay.RewardedDropBox).To<RewardedDropBoxCommand>();
            commandBinder.Bind(gameplay.RewardedRearmNuke).To<RewardedRearmNukeCommand>();
            commandBinder.Bind(gameplay.RewardedRepairRearmPlane).To<RewardedRepairRearmPlaneCommand>();

            // Tutorials and hints.
            commandBinder.Bind(tutorial.ShowFirstTentTutorial).To<ShowFirstTentTutorialCommand>();
            commandBinder.Bind(tutorial.ShowRankAreaTutorial).To<ShowRankUpgradeAreaOnGameEndTutorialCommand>();
            commandBinder.Bind(tutorial.ShowCaptureFlagTutorial).To<CaptureFlagTutorialCommand>().To<ShowFlagTutorialCommand>();
            commandBinder.Bind(tutorial.UseNukeTutorial).To<UseNukeBuildingTutorialCommand>();
            commandBinder.Bind(tutorial.UseAirportTutorial).To<UseAirportBuildingTutorialCommand>();
            commandBinder.Bind(gameplay.IndicateLocation).To<IndicateLocationCommand>();
            commandBinder.Bind(gameplay.DisableBuildingInteraction).To<DisableBuildingInteractionCommand>();

            // Pairs each manager view type with its mediator.
            mediationBinder.Bind<BuildingManagerView>().To<BuildingManagerMediator>();
            mediationBinder.Bind<HqBuildingManagerView>().To<HqBuildingManagerMediator>();
            mediationBinder.Bind<CameraManagerView>().To<CameraManagerMediator>();
            mediationBinder.Bind<EnemyClusterManagerView>().To<EnemyClusterManagerMediator>();
            mediationBinder.Bind<PlayerView>().To<PlayerMediator>();
            mediationBinder.Bind<ProjectileManagerView>().To<ProjectileManagerMediator>();
            mediationBinder.Bind<SoundManagerView>().To<SoundManagerMediator>();
            mediationBinder.Bind<CurrencyVisualManagerView>().To<CurrencyVisualManagerMediator>();
            mediationBinder.Bind<UnitManagerView>().To<UnitManagerMediator>();

            // As a singleton, every GetInstance call, including the one in Launch, returns the
            // same debug model.
            injectionBinder.Bind<Model.SRDebuggerModel>().ToSingleton();
            // Dispatched last, after every binding above is in place.
            injectionBinder.GetInstance<AppConfigSetSignal>().Dispatch();
        }

        
        /// <summary>
        /// Caches the signal groups, then runs the base launch. The debug options and the first
        /// level dispatch follow base.Launch, so the level pipeline starts only after the context
        /// itself has launched.
        /// </summary>
        public override void Launch()
        {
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
            // The level's options go on the debug panel; SROptionsUnRegisterModelCommand takes them off when the level goes.
            SRDebug.Instance.AddOptionContainer(injectionBinder.GetInstance<Model.SRDebuggerModel>());
            // Sets off the InitializeCurrentLevel chain, which ends by loading the level scene.
            _levelSignals.InitializeCurrentLevel.Dispatch();
        }
        
        private void AdManagerOnOnConsentScreenVisibilityChanged(bool isVisible)
        {
        }

        public override void OnRemove()
        {
           
        }
    }
}
