/*
 * Starts a store purchase for the injected source and, on success, marks no-ads as bought and
 * dispatches UpdatedPurchases.
 */
using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.IAP;
using Runtime.Signals;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Runtime.Controller.IAPCommands
{
    public class PurchaseNoAdsCommand : MVCCommand
    {
        /// <summary>
        /// RestorePurchasesCommand compares restored product ids with this constant.
        /// </summary>
        public const string NoAdsProductId = "com.example.fast.trooper.noads";

        [Inject] private string source        { get; set; }
        [Inject] private IIAPModel             IAPModel            { get; set; }
        [Inject] private IAPSignals            IAPSignals          { get; set; }

        public override void Execute()
        {
            Store.Purchase(source, OnPurchaseCompleted);
        }

        private void OnPurchaseCompleted(bool result, Product product)
        {
            if (!result) return;
            // The first-purchase event fires only while the model still reports no-ads as not
            // bought, so it must run before SetNoAdsPurchased; a repeat purchase does not raise it
            // again.
            if (!IAPModel.HasNoAdsPurchased()) Garnodor.Utilities.IAP.Instance.OnFirstPurchased.Invoke(product.definition.id, product.transactionID);
            IAPModel.SetNoAdsPurchased(true);
            IAPSignals.UpdatedPurchases.Dispatch();
        }
    }
}
