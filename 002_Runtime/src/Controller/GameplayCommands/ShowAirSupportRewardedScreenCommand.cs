/*
 * Opens the air support request screen and then announces that it is visible. Execute sends the
 * screen-open request with the view type first. Only after that does it dispatch the UI visibility
 * signal, so listeners of that signal run after the open request has gone out.
 */
#region Project Namespaces

using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Level;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Player;
using Runtime.Enums;
using Runtime.Data.ValueObject;
using Runtime.View.Screens.AirSupport.Rewarded;
using Runtime.Views.Screens;
using Runtime.Signals;


#endregion
namespace Runtime.Controller.GameplayCommands 
{
    public class ShowAirSupportRewardedScreenCommand : MVCCommand 
    
    {
        #region Inject Properties

        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        
        [Inject]
        private ScreenSignals screenSignals { get; set; }

        [Inject]
        private IPlayerModel playerModel { get; set; }        

        [Inject]
        private UISignals uiSignals { get; set; }

        #endregion

        #region Public Methods

        public override void Execute() 
        {
            new AirSupportPackageRequirementVo(runtimeLevelDataModel);
            // Screens are opened by their view type, not by an instance.
            screenSignals.Open.Dispatch(typeof(AirSupportRequestScreensView));
            // Dispatched after the open request, so listeners react to a screen that has already
            // been asked to open.
            uiSignals.OnAirSupportScreenVisible.Dispatch();
        }
        
        #endregion
    }
}
