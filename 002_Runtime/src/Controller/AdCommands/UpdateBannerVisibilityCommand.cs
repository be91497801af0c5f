using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Context;
using Runtime.Model.IAP;
using Runtime.Signals;
using Garnodor;
using UnityEngine;

namespace Runtime.Controller.AdCommands
{
    public class UpdateBannerVisibilityCommand : MVCCommand
    {
       
        [Inject]
        private IIAPModel IAPModel { get; set; }
        
        /// <summary>
        /// Hides the banner once no-ads was bought, otherwise shows it.
        /// </summary>
        public override void Execute()
        {
            if (IAPModel.HasNoAdsPurchased())
                AdManager.Instance.HideBanner();
            else
                CreateBanner();
        }


        /// <summary>
        /// Shows the banner through the SDK's ad manager.
        /// </summary>
        private void CreateBanner()
        {
           AdManager.Instance.ShowBanner(PlayerPrefs.GetString("MainLevelId"));
        }
    }
}
