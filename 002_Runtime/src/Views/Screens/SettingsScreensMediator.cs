using MVC.Base.Runtime.Impl.Signals;
using MVC.Base.Runtime.Signals;
using Runtime.Managers.Addressables;
using Runtime.Signals;
using Runtime.Signals.Game;
using strange.extensions.mediation.impl;
using UnityEngine;  
using Runtime.Enum.Resources;
using Runtime.Model.AreaUnlock;
using Runtime.Model.IAP;
using Runtime.Model.Player;
using Runtime.Signals.Cell;
using Runtime.Signals.Player;

namespace Runtime.Views.Screens
{
    public class SettingsScreensMediator : Mediator
    {
        
        
        [Inject] private SettingsScreensView _view { get; set; }
        [Inject] private IIAPModel IIAPModel { get; set; }
        [Inject] private IPlayerModel PlayerModel { get; set; }
        [Inject] private IAPSignals IAPSignals { get; set; }

        
        /// <summary>
        /// Subscribes to the view and to purchase updates, then initialises the view. OnRemove
        /// undoes every subscription in the same set.
        /// </summary>
        public override void OnRegister()
        {
            _view.OnToggleSound+= ToggleSoundAction;
            _view.OnToggleHaptic += ToggleHapticAction;
            _view.OnRestorePurchases += RestorePurchasesAction;
            _view.OnClickNoAds += BuyNoAdsAction;
            // Purchase updates arrive through the IAP signals, outside the view, so this listener
            // has to be removed explicitly in OnRemove.
            IAPSignals.onUpdated.AddListener(OnUpdatedPurchases);
            InitView();
        }

        

        public override void OnRemove()
        {
            _view.OnToggleSound-= ToggleSoundAction;
            _view.OnToggleHaptic -= ToggleHapticAction;
            _view.OnRestorePurchases-= RestorePurchasesAction;
            _view.OnClickNoAds -= BuyNoAdsAction;
            IAPSignals.onUpdated.RemoveListener(OnUpdatedPurchases);
        }

        private void ToggleSoundAction(bool state)
        {
            print("ToggleSoundAction");
        }

        private void ToggleHapticAction(bool state)
        {
            print("ToggleHapticAction");
        }
        
        private void RestorePurchasesAction()
        {
            print("RestorePurchasesAction");
        }
        private void BuyNoAdsAction(string source)
        {
            print("BuyNoAdsAction");
        }

        private void InitView()
        {
            // Init wires the view's buttons. It runs once per registration.
            _view.Init();
        }
        
        private void OnUpdatedPurchases()
        {
        }
    }
}
