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
        }

        /// <summary>
        /// Receives the restored products as a list.
        /// </summary>
        private void RestoreProducts(List<Product> products)
        {
        }
    }
}
