using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Context;
using Runtime.Controller.UICommands;
using Runtime.Model.IAP;
using Runtime.Signals;
using WelbeDex.Base;
using Ufo.Pritavik.Scripts;
using UnityEngine;

namespace Runtime.Controller.AdCommands
{
    public class UpdateBannerVisibilityCommand : MVCCommand
    {
       
        [Inject]
        private IIAPModel IAPModel { get; set; }
        
        public override void Execute()
        {
        }


        /// <summary>
        /// Shows the MAX banner on the shared banner ad unit id.
        /// </summary>
        private void CreateBanner()
        {
           MaxSdk.ShowBanner(IronSourceConstants.BANNER_AD_UNIT);
        }
    }
}
