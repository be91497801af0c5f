using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Controller.Analytics_Ctrl;
using Runtime.Context;
using Runtime.Controller.Popup_Ctrl;
using Runtime.Controller.UICommands;
using Runtime.Data;
using Runtime.Data.UI.Game.Popups;
using Runtime.Data.UI.PopupTypes;
using Runtime.Data.UI.SellerVille;
using Runtime.Model.Player;
using Runtime.Signals;
using WelbeDex.Utilities;
using WelbeDex.Commands;
using WelbeDex.Extensions;
using WelbeDex.Services;
using Ufo.Pritavik.Scripts;
using UnityEngine;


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
            ManagerFacade.GetManager<AdManager>().ShowRewardedVideoAd((result =>ClosedCallback()));
            
            // Taps that close tabs are ignored for one second after the show call, except when the
            // main popup asked for the video.
            if(source != PopupType.main.ToString())
                ManagerFacade.GetManager<PopupManager>().IgnoreCloseTabTill = Time.time +1f;
            
            
        }

        /// <summary>
        /// Hides the banner, clears WatchedCallback and lets the interstitial timer run again once
        /// the video closes.
        /// </summary>
        private void ClosedCallback()
        {
            MaxSdk.HideBanner(IronSourceConstants.BANNER_AD_UNIT);
            ManagerFacade.GetManager<AdManager>().WatchedCallback = null;
            playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer = true;
            RewardedCallback(false);
        }

        /// <summary>
        /// A reward is built from source and dispatched only when result is true. The close handler
        /// is unsubscribed either way.
        /// </summary>
        private void RewardedCallback(bool result)
        {
            if (result)
            {
                AdReward reward = new AdReward(source);
                adSignals.adWatched.Dispatch(reward);
            }
            ManagerFacade.GetManager<AdManager>().RewardClosedEvent -= ClosedCallback;
        }
      
    }
}
