/*
 * Adds the UI bindings on top of BaseUIContext: the rate-us command, clearing the UI when the
 * level is about to switch, and a mediator for each screen and actor panel view. Once all of them
 * are in place it dispatches UIInitSignal.
 */
using Runtime.Controller;
using Runtime.Controller.GameplayCommands;
using Runtime.Signals;
using Runtime.Views.Screens;
using Runtime.UI.Screens.Gameplay.SpecialEvents;
using MVC.Base.Runtime.Concrete.Context;

namespace Runtime.Context
{
    public class UIContext : BaseUIContext
    {
        protected override void mapBindings()
        {
            // Base bindings go first so the ones below extend them.
            base.mapBindings();

            var level = injectionBinder.GetInstance<LevelSignals>();
            commandBinder.Bind(injectionBinder.GetInstance<UISignals>().RateUs).To<RateUsCommand>();
            // LevelContext binds ReadyToSwitchNextLevel to its teardown chain; here the same
            // signal only clears the UI.
            commandBinder.Bind(level.ReadyToSwitchNextLevel).To<ClearUICommand>();

            // Each screen or panel view is paired with its mediator, so a new screen needs its
            // pair added here.
            mediationBinder.Bind<AirSupportRequestScreensView>().To<AirSupportRequestScreensMediator>();
            mediationBinder.Bind<CaptureEnemyFlagHintScreensView>().To<CaptureEnemyFlagHintScreensMediator>();
            mediationBinder.Bind<ChargeButtonScreensView>().To<ChargeButtonScreensMediator>();
            mediationBinder.Bind<FadeScreensView>().To<FadeScreensMediator>();
            mediationBinder.Bind<JoystickScreensView>().To<JoystickScreensMediator>();
            mediationBinder.Bind<LocationIndicatorScreensView>().To<LocationIndicatorScreensMediator>();
            mediationBinder.Bind<PlaneBombScreensView>().To<PlaneBombScreensMediator>();
            mediationBinder.Bind<PlayerCurrencyScreensView>().To<PlayerCurrencyScreensMediator>();
            mediationBinder.Bind<PlayerHealthBarScreensView>().To<PlayerHealthBarScreensMediator>();
            mediationBinder.Bind<RankUpgradeProgressScreensView>().To<RankUpgradeProgressScreensMediator>();
            mediationBinder.Bind<RankUpgradedScreensView>().To<RankUpgradedScreensMediator>();
            mediationBinder.Bind<RateUsScreensView>().To<RateUsScreensMediator>();
            mediationBinder.Bind<SettingsScreensView>().To<SettingsScreensMediator>();
            mediationBinder.Bind<SpecialItemProgressScreensView>().To<SpecialItemProgressScreensMediator>();
            mediationBinder.Bind<WarProgressScreensView>().To<WarProgressScreensMediator>();
            mediationBinder.Bind<AirSupportActorPanel>().To<AirSupportActorPanelMediator>();
            mediationBinder.Bind<DropBoxActorPanel>().To<DropBoxActorPanelMediator>();

            // Dispatched after every binding so that whatever it triggers finds them in place.
            injectionBinder.GetInstance<UIInitSignal>().Dispatch();
        }

      

        /// <summary>
        /// Adds nothing to the base launch.
        /// </summary>
        public override void Launch()
        {
            base.Launch();
        }
    }
}
