/*
 * Applies a requested banner state. The injected bool asks for the banner, and the banner is shown
 * only when that bool is true and no-ads has not been bought; in every other case it is hidden.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Context;
using Runtime.Data;
using Runtime.Data.UI.PopupTypes;
using Runtime.Model.IAP;
using Runtime.Signals;
using Garnodor;
using UnityEngine;

namespace Runtime.Controller.AdCommands
{
    public class SetBannerCommand:MVCCommand
    {
        
        
        [Inject]
        private IIAPModel IAPModel { get; set; }

        /// <summary>
        /// Filled from the SetBanner signal's payload, for example the Dispatch(true) in the
        /// interstitial's close callback.
        /// </summary>
        [Inject] private bool state{get;set;}


        public override void Execute()
        {
            Debug.LogError("--> "+state);
            if (!IAPModel.HasNoAdsPurchased() && state)
            {
             
                
                AdManager.Instance.ShowBanner(PlayerPrefs.GetString("MainLevelId"));
            }
            else
            {
         
                AdManager.Instance.HideBanner();
               

            }
        }


        private void CreateBanner()
        {
          AdManager.Instance.ShowBanner(PlayerPrefs.GetString("MainLevelId"));
            
        }
    }
}
