namespace Garnodor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Garnodor.Editor;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Object = UnityEngine.Object;
    using Random = UnityEngine.Random;

    public class AdManager : MonoBehaviour
    {
        private static event Action<bool> OnRewardedVideoAvailableEvent;

        private static event Action<bool> OnConsentScreenVisibilityChangedEvent;

        public static event Action OnMaxReady;

        public void SetInterstitialCustomAdUnitDelegate(CustomAdUnitDelegate adUnitDelegate) { }
        public void SetRewardedCustomAdUnitDelegate(CustomAdUnitDelegate adUnitDelegate) { }

        /// <summary>
        /// Wraps the private static event so outside code can only subscribe or unsubscribe, never
        /// raise or clear it.
        /// </summary>
        public static event Action<bool> OnRewardedVideoAvailable
        {
            add => OnRewardedVideoAvailableEvent += value;
            remove => OnRewardedVideoAvailableEvent -= value;
        }

        /// <summary>
        /// Same add/remove-only wrapper as above, for consent screen visibility.
        /// </summary>
        public static event Action<bool> OnConsentScreenVisibilityChanged
        {
            add => OnConsentScreenVisibilityChangedEvent += value;
            remove => OnConsentScreenVisibilityChangedEvent -= value;
        }

        /// <summary>
        /// Kept out of Unity serialization, so the value does not persist with the component and
        /// starts false each run.
        /// </summary>
        [field: NonSerialized]
        public bool DoesConsentApply { get; set; }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
        private static void InitializeAfterLoad() { }

        private GameObject dataPermissionPanel;

        private static AdManager _instance;

        /// <summary>
        /// Every read goes through CheckAndCreateInstance before returning the static field.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                CheckAndCreateInstance();

                return _instance;
            }
        }

        private static bool isEventSetupComplete;
        private string interstitialSource, rewardedSource;
        private string loadedInterstitialNetwork, loadedRewardedNetwork;

        /// <summary>
        /// Callbacks for the rewarded ad currently being shown; one set at a time.
        /// </summary>
        private Action<bool> curRewardedAdRewardedCallback;
        private Action curRewardedAdClosedCallback;
        private Action curInterstitialAdClosedCallback;

        private static bool isRewardedReady;

        /// <summary>
        /// Fields for holding time scale and volume from before an ad is shown.
        /// </summary>
        float oldTimeScale;
        float oldVolume;
        
        /// <summary>
        /// Static, so an override set through one instance applies to every ad request in the
        /// process.
        /// </summary>
        private static CustomAdUnitDelegate customInterstitialAdUnitDelegate;
        private static CustomAdUnitDelegate customRewardedAdUnitDelegate;
        
        private static void CheckAndCreateInstance() { }

        public void InitializeBanner(Color bgColor, MaxSdkBase.BannerPosition bannerPos = MaxSdkBase.BannerPosition.BottomCenter) { }

        private void Init() { }

        public static void SetHasUserConsent(bool isGranted) { }

        private void CheckConsent() { }

        public void DisplayConsentScreen(int pageNumber = 2) { }

        private void Setup() { }

        private void OnRewardedRevenue(string adunit, MaxSdkBase.AdInfo adinfo) { }

        private void OnBannerRevenue(string adunit, MaxSdkBase.AdInfo adinfo) { }

        private void OnInterstitialRevenue(string adunit, MaxSdkBase.AdInfo adinfo) { }

        private void OnInterstitialDisplayedEvent(string obj, MaxSdkBase.AdInfo info) { }

        private void CheckCurrentRewardedLoadStatus() { }

        private void OnInterstitialClickedEvent(string obj, MaxSdkBase.AdInfo adInfo) { }
        private void IncrementAutomaticEvent(string playerPrefsName, List<EventTokenInfo> list) { }

        private void OnRewardedAdLoadedEvent(string obj, MaxSdkBase.AdInfo adInfo) { }

        private void OnInterstitialLoadedEvent(string obj, MaxSdkBase.AdInfo adInfo) { }

        private void OnRewardedAdLoadFailedEvent(string arg1, MaxSdkBase.ErrorInfo errorInfo) { }

        private void OnRewardedAdDisplayedEvent(string obj, MaxSdkBase.AdInfo info) { }

        private void OnRewardedAdClickedEvent(string obj, MaxSdkBase.AdInfo adInfo) { }

        private void OnRewardedAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo arg3) { }

        private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo arg3) { }

        private void OnRewardedAdHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        private void OnInterstitialLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo) { }

        private void OnInterstitialAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo arg3) { }

        private void OnInterstitialHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        private void LoadInterstitial() { }

        private void LoadRewardedAd() { }

        public void ShowMediationDebugger() { }

        public void ShowRewardedAd(string source, Action<bool> rewardedCallback, Action closedCallback = null) { }

        public void ShowBanner(string levelId) { }

        public void HideBanner() { }

        public void ShowInterstitialAd(string source, Action closedCallback = null) { }

        /// <summary>
        /// Reports true whatever the load state.
        /// </summary>
        public bool IsRewardedAdAvailable()
        {
            return true;
        }

        /// <summary>
        /// Reports true whatever the load state.
        /// </summary>
        public bool IsInterstitialAvailable()
        {
            return true;
        }

        /// <summary>
        /// Coroutine: yields once, so anything after the yield runs on a later frame.
        /// </summary>
        private IEnumerator OnRewardedVideoAdClosedDelayedRoutine()
        {
            yield return null;
        }

        private void RewardedClosed() { }

        private string GetRewardedAdUnitId()
        {
            // A registered delegate takes priority over the configured ID and the level suffix;
            // its return value is used as is.
            if (customRewardedAdUnitDelegate != null)
            {
                return customRewardedAdUnitDelegate.Invoke();
            }

            var levelId = PlayerPrefs.GetString("MainLevelId");

            // Both a missing key and a stored empty string fall back to "undefined", so the suffix
            // is never empty.
            if (string.IsNullOrEmpty(levelId)) levelId = "undefined";

            // Unit ID is the configured rewarded ID, the literal "219f@", then the stored level
            // ID, e.g. base "abc" and level "L3" gives "abc219f@L3". A custom delegate, when set,
            // replaces this whole string.
            return Singleton.Instance.ApplicationData.RewardedAdUnitId + "219f@" + levelId;
        }

        /// <summary>
        /// Banner IDs get no level suffix and cannot be overridden by a delegate.
        /// </summary>
        private string GetBannerAdUnitId()
            => Singleton.Instance.ApplicationData.BannerAdUnitId;

        private string GetInterstitialAdUnitId()
        {
            // Same priority rule as for rewarded: a registered delegate fully overrides the built
            // ID.
            if (customInterstitialAdUnitDelegate != null)
            {
                return customInterstitialAdUnitDelegate.Invoke();
            }

            var levelId = PlayerPrefs.GetString("MainLevelId");

            if (string.IsNullOrEmpty(levelId)) levelId = "undefined";

            // Built the same way as the rewarded ID: configured interstitial ID, "219f@", then the
            // level ID or "undefined".
            return Singleton.Instance.ApplicationData.InterstitialAdUnitId + "219f@" + levelId;
        }

        public static void ConsentScreenVisibilityChanged(bool visible) { }

        #region CrossPromo

        public void ShowCrossPromo(RectTransform crossPromoImage) { }

        public void ShowCrossPromo(float xPercentage,
                                   float yPercentage,
                                   float widthPercentage,
                                   float heightPercentage,
                                   float rotation) { }
        
        private void HideCrossPromoOnConsentScreen(bool visible) { }

        public void HideCrossPromo() { }

        private bool isCrossPromoVisible;

        #endregion

        #region Nested type: CustomAdUnitDelegate

        /// <summary>
        /// Returns a complete ad unit ID to use in place of the built one.
        /// </summary>
        public delegate string CustomAdUnitDelegate();

        #endregion
    }
}
