using System.Collections.Generic;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.IAP;
using Runtime.Signals;
using UnityEngine.Purchasing;

namespace Runtime.Controller.IAPCommands
{
    /// <summary>
    /// Restores earlier purchases through the IAP model and IAP signals.
    /// </summary>
    public class RestorePurchasesCommand : MVCCommand
    {
        [Inject] private IIAPModel   IAPModel   { get; set; }
        [Inject] private IAPSignals  IAPSignals { get; set; }

        public override void Execute()
        {
            Store.RestorePurchases(RestoreProducts);
        }

        /// <summary>
        /// Receives the restored products as a list; the no-ads flag is set only when the no-ads
        /// product is among them.
        /// </summary>
        private void RestoreProducts(List<Product> products)
        {
            if (products.Exists(product => product.definition.id == PurchaseNoAdsCommand.NoAdsProductId))
                IAPModel.SetNoAdsPurchased(true);
            IAPSignals.UpdatedPurchases.Dispatch();
        }
    }
}
