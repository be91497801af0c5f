using I2.Loc;
using MVC.Base.Runtime.Concrete.Controller;
using Rateus.Scripts;
using Runtime.Context;
using Runtime.Controller.Analytics_Ctrl;
using Runtime.Controller.UICommands;
using Runtime.Data;
using Runtime.Data.UI.Game.Popups;
using Runtime.Data.UI.PopupTypes;
using Runtime.Model.IAP;
using Runtime.Signals;
using WelbeDex.Base;
using Ufo.Pritavik.Scripts;
using UnityEngine;

namespace Runtime.Controller.AdCommands
{
    public class SetBannerCommand:MVCCommand
    {
        
        
        [Inject]
        private IIAPModel IAPModel { get; set; }

        /// <summary>
        /// The bool carried by the signal that runs this command, as in setBanner.Dispatch(true).
        /// </summary>
        [Inject] private bool state{get;set;}


        public override void Execute()
        {
            Debug.LogError("--> "+state);
            // The banner shows only when no-ads was not bought and showing was asked for. Any
            // other case hides it, so a bought no-ads hides it even on a true request.
            if (!IAPModel.HasNoAds && state)
            {
             
                
                MaxSdk.ShowBanner(IronSourceConstants.BANNER_AD_UNIT);
            }
            else
            {
         
                MaxSdk.HideBanner(IronSourceConstants.BANNER_AD_UNIT);
               

            }
        }


        private void CreateBanner()
        {
          MaxSdk.ShowBanner(IronSourceConstants.BANNER_AD_UNIT);
            
        }
    }
}
