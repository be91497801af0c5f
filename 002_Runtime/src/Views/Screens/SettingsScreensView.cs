/*
 * Drives the settings screen: a panel with sound and haptic switches, restore and remove-ads
 * purchase buttons, and buttons that open external pages. Listeners are attached in OnEnable and
 * cleared in OnDisable. Each user action is passed out through the public UnityAction fields
 * rather than handled here. A switch's on or off state lives only in the sprites of its second and
 * third child images, so Init must set them from the stored settings before clicks read them back.
 */
using TMPro;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Button = UnityEngine.UI.Button;

namespace Runtime.Views.Screens
{
    public partial class SettingsScreensView : MVCScreenView
    {
        #region Serialized Variables

        /// <summary>
        /// Shown only while the settings button is hidden; OnSettingsClick keeps the two mutually
        /// exclusive.
        /// </summary>
        [SerializeField] private GameObject settingsPanel;
        [SerializeField] private Button settingsButton, closeBGButton, soundButton, hapticButton, restoreButton,
            privacyButton, removeAdsButton;
        [Space]
        [SerializeField] private Sprite onSprite;
        [SerializeField] private Sprite offSprite;
        /// <summary>
        /// Sends the same product id as removeAdsButton and is hidden along with it once the
        /// purchase is owned.
        /// </summary>
        [SerializeField] private Button noAdsOutsideOfPanel;
        
        #endregion

        #region Public Variables
        
        /// <summary>
        /// Every call site uses ?.Invoke, so an unassigned action is skipped; the switch sprites
        /// still flip on click.
        /// </summary>
        public UnityAction<bool> ToggleSound;
        public UnityAction<bool> ToggleHaptic;
        public UnityAction RestorePurchase;
        public UnityAction<string> BuyNoAds;
        
        #endregion

        #region Private Variables

        #endregion
        
        #region MonoBehaviour Methods
        
        protected override void OnEnable()
        {
            // The listeners are lambdas, so they can only be removed wholesale, as OnDisable does.
            settingsButton.onClick.AddListener(() => OnSettingsClick(true));
            closeBGButton.onClick.AddListener(() => OnSettingsClick(false));
            soundButton.onClick.AddListener(() => OnToggleableClick(soundButton, ToggleSound));
            hapticButton.onClick.AddListener(() => OnToggleableClick(hapticButton, ToggleHaptic));
            restoreButton.onClick.AddListener(() => RestorePurchase?.Invoke());
            removeAdsButton.onClick.AddListener(()=>OnRemoveAdsClick("com.example.fast.trooper.noads"));
            noAdsOutsideOfPanel.onClick.AddListener(()=>OnRemoveAdsClick("com.example.fast.trooper.noads"));
            privacyButton.onClick.AddListener(()=>Application.OpenURL("http://games.example/fast-trooper-privacy"));
        }

        protected override void OnDisable()
        {
            // Clearing here keeps a disable and re-enable from registering every click twice;
            // RemoveAllListeners leaves listeners set in the Inspector in place.
            settingsButton.onClick.RemoveAllListeners();
            closeBGButton.onClick.RemoveAllListeners();
            soundButton.onClick.RemoveAllListeners();
            hapticButton.onClick.RemoveAllListeners();
            restoreButton.onClick.RemoveAllListeners();
            removeAdsButton.onClick.RemoveAllListeners();
            noAdsOutsideOfPanel.onClick.RemoveAllListeners();
            privacyButton.onClick.RemoveAllListeners();
        }
        #endregion

        /// <summary>
        /// Shows the stored toggles; once no-ads is owned the buy buttons hide.
        /// </summary>
        public void Init(bool hasNoAdsPurchased, bool soundState, bool hapticState)
        {
            // Sets the sprites without invoking ToggleSound or ToggleHaptic, so restoring saved
            // settings is not reported back as a change.
            ShowToggleState(soundButton, ToggleSound, soundState);
            ShowToggleState(hapticButton, ToggleHaptic, hapticState);
            removeAdsButton.gameObject.SetActive(!hasNoAdsPurchased);
            noAdsOutsideOfPanel.gameObject.SetActive(!hasNoAdsPurchased);
            // Logs a screen view on every Init call.
            Garnodor.Analytics.LogScreen("SETTINGS");
        }
        
        /// <summary>
        /// Reads child 1's sprite: if it is onSprite the switch turns off and the callback gets
        /// false, otherwise it turns on and gets true. Either branch leaves children 1 and 2 with
        /// opposite sprites.
        /// </summary>
        private void OnToggleableClick(Button toggleable,UnityAction<bool> callback)
        {
            Image textImageOn = toggleable.transform.GetChild(1).gameObject.GetComponent<Image>();
            Image textImageOff = toggleable.transform.GetChild(2).gameObject.GetComponent<Image>();
            if (textImageOn.sprite.Equals(onSprite))
            {
                textImageOn.sprite = offSprite;
                textImageOff.sprite = onSprite;
                callback?.Invoke(false);
            }
            else
            {
                textImageOn.sprite = onSprite;
                textImageOff.sprite = offSprite;
                callback?.Invoke(true);
            }
        }

        /// <summary>
        /// Shows the toggle in the given state without reporting it.
        /// </summary>
        private void ShowToggleState(Button toggleable, UnityAction<bool> callback, bool state)
        {
            // For state true, child 1 gets onSprite and child 2 offSprite; false swaps them,
            // matching what OnToggleableClick reads.
            toggleable.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = state ? onSprite : offSprite;
            toggleable.transform.GetChild(2).gameObject.GetComponent<Image>().sprite = state ? offSprite : onSprite;
        }

        private void OnRemoveAdsClick(string productId)
        {
            BuyNoAds?.Invoke(productId);
        }

        private void OnSettingsClick(bool state)
        {
            settingsPanel.SetActive(state);
            settingsButton.gameObject.SetActive(!state);
        }

        public void LionClick()
        {
            // Opens a different page from the one privacyButton opens.
            Application.OpenURL("http://games.example/privacy-policy");
        }
        
        public void FacebookClick()
        {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }
        
        public void TwitterClick()
        {
            Application.OpenURL("https://twitter.com/ExampleStudio");
        }
        
        public void InstagramClick()
        {
            Application.OpenURL("https://instagram.com/examplestudio");
        }
        
        public void YoutubeClick()
        {
            Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
        }
    }
}
