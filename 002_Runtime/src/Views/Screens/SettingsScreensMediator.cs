using MVC.Base.Runtime.Impl.Signals;
using MVC.Base.Runtime.Signals;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;  
using Runtime.Model.IAP;
using Runtime.Model.Player;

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
            _view.ToggleSound+= ToggleSoundAction;
            _view.ToggleHaptic += ToggleHapticAction;
            _view.RestorePurchase += RestorePurchasesAction;
            _view.BuyNoAds += BuyNoAdsAction;
            // Purchase updates arrive through the IAP signals, outside the view, so this listener
            // has to be removed explicitly in OnRemove.
            IAPSignals.UpdatedPurchases.AddListener(OnUpdatedPurchases);
            InitView();
            ApplySettings();
        }

        

        public override void OnRemove()
        {
            _view.ToggleSound-= ToggleSoundAction;
            _view.ToggleHaptic -= ToggleHapticAction;
            _view.RestorePurchase-= RestorePurchasesAction;
            _view.BuyNoAds -= BuyNoAdsAction;
            IAPSignals.UpdatedPurchases.RemoveListener(OnUpdatedPurchases);
        }

        private void ToggleSoundAction(bool state)
        {
            print("ToggleSoundAction");
            PlayerModel.SoundEnabled = state;
            ApplySettings();
        }

        private void ToggleHapticAction(bool state)
        {
            print("ToggleHapticAction");
            PlayerModel.HapticEnabled = state;
            ApplySettings();
        }
        
        private void RestorePurchasesAction()
        {
            print("RestorePurchasesAction");
            IAPSignals.RestorePurchases.Dispatch();
        }
        private void BuyNoAdsAction(string source)
        {
            print("BuyNoAdsAction");
            IAPSignals.PurchaseNoAds.Dispatch(source);
        }

        /// <summary>
        /// Sound off silences the game; haptics off keeps the units from playing haptics. While the consent panel
        /// shows, the game stays silent and the setting's volume is the one the panel gives back when it closes.
        /// </summary>
        private void ApplySettings()
        {
            var volume = PlayerModel.SoundEnabled ? 1f : 0f;
            if (DataPermissionPanel.IsPanelActive) DataPermissionPanel.oldVolume = volume;
            else AudioListener.volume = volume;
            Runtime.Utility.PlayerAgent.current.hapticEnabled = PlayerModel.HapticEnabled;
        }

        private void InitView()
        {
            // Init shows the stored settings on the view's toggles.
            _view.Init(IIAPModel.HasNoAdsPurchased(), PlayerModel.SoundEnabled, PlayerModel.HapticEnabled);
        }
        
        /// <summary>
        /// A purchase or a restore may have changed the no-ads state the view shows.
        /// </summary>
        private void OnUpdatedPurchases()
        {
            InitView();
        }
    }
}
