using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Context;
using Runtime.Controller.Popup_Ctrl;
using Runtime.Data;
using Runtime.Data.UI.PopupTypes;
using Runtime.Model.Player;
using Runtime.Signals;
using WelbeDex.Utilities;
using WelbeDex.Services;
using UnityEngine;
using Garnodor;


namespace Runtime.Controller.AdCommands
{
    public class ShowRewardedCommand : MVCCommand
    {
        [Inject]
        private string source { get; set; }

        [Inject]
        private AdSignals adSignals { get; set; }
        
        [Inject]
        private IPlayerModel playerModel { get; set; }
        
        public override void Execute()
        {
            // Pauses interstitial timing while the rewarded video plays so no interstitial is due
            // over it.
            playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer = false;
            playerModel.RuntimeData.AdTimerController.CoroutineIsBusy = true;
            AdManager.Instance.ShowRewardedAd(source, RewardedCallback, ClosedCallback);
            adSignals.OnRewardedShown.Dispatch();
            
            // Taps that close tabs are ignored for one second after the show call, except when the
            // main popup asked for the video.
            if(source != PopupType.main.ToString())
                ManagerFacade.GetManager<PopupManager>().IgnoreCloseTabTill = Time.time +1f;
            
            
        }

        /// <summary>
        /// Hides the banner and lets the interstitial timer run again once the video closes.
        /// </summary>
        private void ClosedCallback()
        {
            AdManager.Instance.HideBanner();
            playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer = true;
            RewardedCallback(false);
        }

        /// <summary>
        /// The result for source is dispatched either way, so a request whose ad failed or closed unrewarded ends too.
        /// </summary>
        private void RewardedCallback(bool result)
        {
            if (result)
            {
                adSignals.OnRewardedResult.Dispatch(source, true);
            }
            else adSignals.OnRewardedResult.Dispatch(source, false);
        }
      
    }
}
