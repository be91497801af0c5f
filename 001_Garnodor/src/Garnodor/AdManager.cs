/*
 * Wraps the MaxSdk ad library in one persistent Unity component that loads, shows and tracks
 * interstitial, rewarded and banner ads. The static instance is created before the splash screen
 * unless settings ask for manual init; otherwise it is created on the first Instance access. Init
 * starts the SDK, and the SDK's initialized callback checks consent, subscribes the ad callbacks
 * once through Setup and starts the first loads. Showing an ad stores the caller's source and
 * callbacks and pauses time and audio. Later SDK callbacks log analytics, bump PlayerPrefs
 * counters, restore time and audio, fire and clear the callbacks, and request the next ad.
 */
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
        /// <summary>
        /// Backing store for OnRewardedVideoAvailable, raised with the cached readiness flag
        /// whenever a rewarded load succeeds or fails.
        /// </summary>
        private static event Action<bool> OnRewardedVideoAvailableEvent;

        /// <summary>
        /// Backing store for OnConsentScreenVisibilityChanged, raised only through
        /// ConsentScreenVisibilityChanged; Init subscribes HideCrossPromoOnConsentScreen to it.
        /// </summary>
        private static event Action<bool> OnConsentScreenVisibilityChangedEvent;

        /// <summary>
        /// Raised from the SDK-initialized handler after consent has been checked and Setup has
        /// subscribed callbacks and started the loads.
        /// </summary>
        public static event Action OnMaxReady;

        /// <summary>
        /// Setting a delegate requests a new interstitial at once, because GetInterstitialAdUnitId
        /// now returns the delegate's id instead of the level-based one. The delegate fields are
        /// static, so every instance shares them.
        /// </summary>
        public void SetInterstitialCustomAdUnitDelegate(CustomAdUnitDelegate adUnitDelegate) { customInterstitialAdUnitDelegate = adUnitDelegate; LoadInterstitial(); }
        /// <summary>
        /// Same for rewarded ads; LoadRewardedAd also clears isRewardedReady until the new load
        /// reports back.
        /// </summary>
        public void SetRewardedCustomAdUnitDelegate(CustomAdUnitDelegate adUnitDelegate) { customRewardedAdUnitDelegate = adUnitDelegate; LoadRewardedAd(); }

        public static event Action<bool> OnRewardedVideoAvailable
        {
            add => OnRewardedVideoAvailableEvent += value;
            remove => OnRewardedVideoAvailableEvent -= value;
        }

        public static event Action<bool> OnConsentScreenVisibilityChanged
        {
            add => OnConsentScreenVisibilityChangedEvent += value;
            remove => OnConsentScreenVisibilityChangedEvent -= value;
        }

        /// <summary>
        /// Set in the SDK-initialized handler: true when the SDK says the consent dialog applies,
        /// or when settings force GDPR testing.
        /// </summary>
        [field: NonSerialized]
        public bool DoesConsentApply { get; set; }

        /// <summary>
        /// Seconds an interstitial waits after the last one.
        /// </summary>
        public float TimeToNextInterAd = 60;

        /// <summary>
        /// Runs before the splash screen, so the manager exists and SDK initialization starts
        /// before the first scene. With ManualAdManagerInit set, creation waits for the first
        /// Instance access.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
        private static void InitializeAfterLoad()
        {
            if (!GarnodorSettings.FindSettings().ManualAdManagerInit) CheckAndCreateInstance();
        }

        /// <summary>
        /// Created from Resources on the first DisplayConsentScreen call and reused after that.
        /// </summary>
        private GameObject dataPermissionPanel;

        private static AdManager _instance;
        internal static AdManager instance => _instance;

        /// <summary>
        /// Interstitials and rewarded ads watched on this install.
        /// </summary>
        public int adsWatched => PlayerPrefs.GetInt("WatchInterstitial") + PlayerPrefs.GetInt("WatchRewarded");

        /// <summary>
        /// Creates the manager on demand, so any access can start SDK initialization; the internal
        /// `instance` property returns the field without creating anything.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                CheckAndCreateInstance();

                return _instance;
            }
        }

        /// <summary>
        /// Keeps Setup from subscribing the SDK callbacks twice; CheckAndCreateInstance resets it
        /// when it creates a new instance.
        /// </summary>
        private static bool isEventSetupComplete;
        /// <summary>
        /// Caller-supplied sources, stored at show time and logged when the SDK reports the ad as
        /// displayed.
        /// </summary>
        private string interstitialSource, rewardedSource;
        /// <summary>
        /// Network names from the last successful loads, passed to LogAdWillDisplay when an ad is
        /// shown.
        /// </summary>
        private string loadedInterstitialNetwork, loadedRewardedNetwork;

        /// <summary>
        /// Callbacks of the ad now on screen; RewardedClosed clears the rewarded pair and
        /// OnInterstitialHiddenEvent clears the interstitial one.
        /// </summary>
        private Action<bool> curRewardedAdRewardedCallback;
        private Action curRewardedAdClosedCallback;
        private Action curInterstitialAdClosedCallback;

        /// <summary>
        /// Cached for OnRewardedVideoAvailable listeners only; IsRewardedAdAvailable asks the SDK
        /// directly instead.
        /// </summary>
        private static bool isRewardedReady;

        /// <summary>
        /// Saved by PauseForAd and restored when the ad closes; both ad types share this one pair.
        /// </summary>
        float oldTimeScale;
        float oldVolume;
        
        private static CustomAdUnitDelegate customInterstitialAdUnitDelegate;
        private static CustomAdUnitDelegate customRewardedAdUnitDelegate;
        
        /// <summary>
        /// Returns early once an instance exists, so repeated calls create one object.
        /// DontDestroyOnLoad keeps it across scene loads.
        /// </summary>
        private static void CheckAndCreateInstance()
        {
            if (_instance != null) return;
            _instance = new GameObject("AdManager").AddComponent<AdManager>();
            DontDestroyOnLoad(_instance.gameObject);
            // A new instance hooks its own handlers up in Setup.
            isEventSetupComplete = false;
            _instance.Init();
        }

        /// <summary>
        /// Creates the banner without showing it; ShowBanner displays it. Setup calls this with
        /// black.
        /// </summary>
        public void InitializeBanner(Color bgColor, MaxSdkBase.BannerPosition bannerPos = MaxSdkBase.BannerPosition.BottomCenter)
        {
            MaxSdk.CreateBanner(GetBannerAdUnitId(), bannerPos);
            MaxSdk.SetBannerBackgroundColor(GetBannerAdUnitId(), bgColor);
        }

        /// <summary>
        /// The initialized handler is subscribed before InitializeSdk so that it is registered by
        /// the time the SDK raises the event.
        /// </summary>
        private void Init()
        {
            OnConsentScreenVisibilityChanged += HideCrossPromoOnConsentScreen;
            MaxSdkCallbacks.OnSdkInitializedEvent += () =>
            {
                DoesConsentApply = MaxSdk.GetSdkConfiguration().ConsentDialogState == MaxSdkBase.ConsentDialogState.Applies || Settings.GDPRTestEnabled;
                CheckConsent();
                Setup();
                OnMaxReady?.Invoke();
            };
            MaxSdk.SetSdkKey(GarnodorSettings.FindSettings().ApplovinSDKKey);
            MaxSdk.InitializeSdk();
        }

        public static void SetHasUserConsent(bool isGranted) => MaxSdk.SetHasUserConsent(isGranted);

        /// <summary>
        /// Opens page 1 only when consent applies and nothing is stored under the
        /// advertisingConsent key; otherwise no panel appears.
        /// </summary>
        private void CheckConsent()
        {
            if (DoesConsentApply && !PlayerPrefs.HasKey(Constants.Keys.advertisingConsent)) DisplayConsentScreen(1);
        }

        /// <summary>
        /// Page 2 is the default for other callers; the panel is reused once created.
        /// </summary>
        public void DisplayConsentScreen(int pageNumber = 2)
        {
            if (dataPermissionPanel == null) dataPermissionPanel = Instantiate(Resources.Load<GameObject>("Garnodor/DataPermissionPanel"));
            dataPermissionPanel.SetActive(true);
            dataPermissionPanel.GetComponent<DataPermissionPanel>().SetPage(pageNumber);
        }

        /// <summary>
        /// Only the subscriptions are guarded; the loads and banner creation run on every call.
        /// </summary>
        private void Setup()
        {
            if (!isEventSetupComplete)
            {
                isEventSetupComplete = true;
                MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += OnInterstitialLoadedEvent;
                MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += OnInterstitialLoadFailedEvent;
                MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent += OnInterstitialDisplayedEvent;
                MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += OnInterstitialAdFailedToDisplayEvent;
                MaxSdkCallbacks.Interstitial.OnAdClickedEvent += OnInterstitialClickedEvent;
                MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += OnInterstitialHiddenEvent;
                MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += OnInterstitialRevenue;
                MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoadedEvent;
                MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardedAdLoadFailedEvent;
                MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayedEvent;
                MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += OnRewardedAdFailedToDisplayEvent;
                MaxSdkCallbacks.Rewarded.OnAdClickedEvent += OnRewardedAdClickedEvent;
                MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdReceivedRewardEvent;
                MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += OnRewardedAdHiddenEvent;
                MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnRewardedRevenue;
                MaxSdkCallbacks.Banner.OnAdRevenuePaidEvent += OnBannerRevenue;
            }

            LoadInterstitial();
            LoadRewardedAd();
            InitializeBanner(Color.black);
        }

        private void OnRewardedRevenue(string adunit, MaxSdkBase.AdInfo adinfo) => Analytics.LogAdRevenue(AdType.REWARDED, adunit, adinfo.NetworkName, adinfo.Revenue);

        private void OnBannerRevenue(string adunit, MaxSdkBase.AdInfo adinfo) => Analytics.LogAdRevenue(AdType.BANNER, adunit, adinfo.NetworkName, adinfo.Revenue);

        private void OnInterstitialRevenue(string adunit, MaxSdkBase.AdInfo adinfo) => Analytics.LogAdRevenue(AdType.INTERSTITIAL, adunit, adinfo.NetworkName, adinfo.Revenue);

        /// <summary>
        /// Logs with the source that ShowInterstitialAd stored, then counts the view against the
        /// platform's token thresholds.
        /// </summary>
        private void OnInterstitialDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo info)
        {
            Analytics.LogAdDisplayed(AdType.INTERSTITIAL, interstitialSource);
            Analytics.LogAdStarted(AdType.INTERSTITIAL, interstitialSource, info.NetworkName, info.Revenue);
            // IOS picks the iOS token list; every other platform, including the editor, uses the
            // Android list.
            IncrementAutomaticEvent("WatchInterstitial", IOS ? Settings.WatchInterstitialEventsiOS : Settings.WatchInterstitialEventsAndroid);
        }

        /// <summary>
        /// Reports the cached flag, not a fresh SDK query.
        /// </summary>
        private void CheckCurrentRewardedLoadStatus() => OnRewardedVideoAvailableEvent?.Invoke(isRewardedReady);

        private void OnInterstitialClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) =>
            IncrementAutomaticEvent("ClickInterstitial", IOS ? Settings.ClickInterstitialEventsiOS : Settings.ClickInterstitialEventsAndroid);

        /// <summary>
        /// Counts the event in PlayerPrefs; an entry whose count is reached sends its Adjust and Firebase tokens.
        /// </summary>
        private void IncrementAutomaticEvent(string playerPrefsName, List<EventTokenInfo> eventTokenInfos)
        {
            // A missing key reads as 0. Example: a stored 4 becomes 5, and only entries with count
            // 5 send their tokens. An empty list just bumps the counter.
            var count = PlayerPrefs.GetInt(playerPrefsName) + 1;
            PlayerPrefs.SetInt(playerPrefsName, count);
            foreach (var info in eventTokenInfos)
            {
                // The match is exact, and the counter only ever grows by one here, so each
                // threshold entry fires once per stored counter.
                if (info.count != count) continue;
                Analytics.LogAdjustEvent(info.adjustToken);
                Analytics.LogFirebaseEvent(info.firebaseToken);
            }
        }

        /// <summary>
        /// Records the network for the next LogAdWillDisplay and tells listeners a rewarded ad is
        /// ready.
        /// </summary>
        private void OnRewardedAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            loadedRewardedNetwork = adInfo.NetworkName;
            isRewardedReady = true;
            CheckCurrentRewardedLoadStatus();
        }

        private void OnInterstitialLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) => loadedInterstitialNetwork = adInfo.NetworkName;

        /// <summary>
        /// Listeners hear false, and a reload is scheduled by method name after the configured
        /// interval.
        /// </summary>
        private void OnRewardedAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
            isRewardedReady = false;
            CheckCurrentRewardedLoadStatus();
            Invoke(nameof(LoadRewardedAd), Settings.InterstitialReloadAttemptInterval);
        }

        private void OnRewardedAdDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo info)
        {
            Analytics.LogAdDisplayed(AdType.REWARDED, rewardedSource);
            Analytics.LogAdStarted(AdType.REWARDED, rewardedSource, info.NetworkName, info.Revenue);
            IncrementAutomaticEvent("WatchRewarded", IOS ? Settings.WatchRewardedEventsiOS : Settings.WatchRewardedEventsAndroid);
        }

        private void OnRewardedAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) =>
            IncrementAutomaticEvent("ClickRewarded", IOS ? Settings.ClickRewardedEventsiOS : Settings.ClickRewardedEventsAndroid);

        /// <summary>
        /// A display failure counts as no reward: the rewarded callback gets false, then
        /// RewardedClosed undoes the pause and fires the closed callback, then a reload starts.
        /// </summary>
        private void OnRewardedAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            curRewardedAdRewardedCallback?.Invoke(false);
            RewardedClosed();
            LoadRewardedAd();
        }

        /// <summary>
        /// Fires only while a callback is set; RewardedClosed clears it one frame after the ad is
        /// hidden.
        /// </summary>
        private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo) => curRewardedAdRewardedCallback?.Invoke(true);

        /// <summary>
        /// RewardedClosed runs one frame later, so the rewarded callback stays set for that frame,
        /// and a reward event arriving then still reaches it.
        /// </summary>
        private void OnRewardedAdHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            StartCoroutine(OnRewardedVideoAdClosedDelayedRoutine());
            LoadRewardedAd();
        }

        /// <summary>
        /// Retries after the configured interval instead of immediately.
        /// </summary>
        private void OnInterstitialLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo) => Invoke(nameof(LoadInterstitial), Settings.InterstitialReloadAttemptInterval);

        /// <summary>
        /// Handled as if the ad were hidden, so time and audio are restored, the closed callback
        /// fires and a new load starts.
        /// </summary>
        private void OnInterstitialAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            OnInterstitialHiddenEvent(adUnitId, adInfo);
        }

        private void OnInterstitialHiddenEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            Time.timeScale = oldTimeScale;
            AudioListener.volume = oldVolume;
            // The callback is copied and cleared before it runs, so a callback that shows another
            // interstitial keeps its new callback.
            var closedCallback = curInterstitialAdClosedCallback;
            curInterstitialAdClosedCallback = null;
            closedCallback?.Invoke();
            LoadInterstitial();
        }

        private void LoadInterstitial() => MaxSdk.LoadInterstitial(GetInterstitialAdUnitId());

        private void LoadRewardedAd()
        {
            // Cleared on every request; listeners hear about it only when the load succeeds or
            // fails.
            isRewardedReady = false;
            MaxSdk.LoadRewardedAd(GetRewardedAdUnitId());
        }

        public void ShowMediationDebugger() => MaxSdk.ShowMediationDebugger();

        /// <summary>
        /// If no ad is ready, a load is requested, and the rewarded callback gets false and the
        /// closed callback fires at once, without pausing. Otherwise the source and callbacks are
        /// stored, then the game is paused before the ad shows.
        /// </summary>
        public void ShowRewardedAd(string source, Action<bool> rewardedCallback, Action closedCallback = null)
        {
            if (!IsRewardedAdAvailable())
            {
                LoadRewardedAd();
                rewardedCallback?.Invoke(false);
                closedCallback?.Invoke();
                return;
            }

            rewardedSource = source;
            curRewardedAdRewardedCallback = rewardedCallback;
            curRewardedAdClosedCallback = closedCallback;
            PauseForAd();
            Analytics.LogAdWillDisplay(AdType.REWARDED, source, loadedRewardedNetwork);
            MaxSdk.ShowRewardedAd(GetRewardedAdUnitId());
        }

        /// <summary>
        /// Whether the SDK shows the banner: from ShowBanner until HideBanner.
        /// </summary>
        public bool IsBannerShown { get; private set; }

        public void ShowBanner(string levelId) { MaxSdk.ShowBanner(GetBannerAdUnitId()); IsBannerShown = true; }

        public void HideBanner() { MaxSdk.HideBanner(GetBannerAdUnitId()); IsBannerShown = false; }

        /// <summary>
        /// Same flow as ShowRewardedAd: with no ad ready, the closed callback fires immediately and
        /// a load is requested.
        /// </summary>
        public void ShowInterstitialAd(string source, Action closedCallback = null)
        {
            if (!IsInterstitialAvailable())
            {
                LoadInterstitial();
                closedCallback?.Invoke();
                return;
            }

            interstitialSource = source;
            curInterstitialAdClosedCallback = closedCallback;
            PauseForAd();
            Analytics.LogAdWillDisplay(AdType.INTERSTITIAL, source, loadedInterstitialNetwork);
            MaxSdk.ShowInterstitial(GetInterstitialAdUnitId());
        }

        /// <summary>
        /// Asks the SDK, so the answer can differ from the cached isRewardedReady.
        /// </summary>
        public bool IsRewardedAdAvailable()
        {
            return MaxSdk.IsRewardedAdReady(GetRewardedAdUnitId());
        }

        public bool IsInterstitialAvailable()
        {
            return MaxSdk.IsInterstitialReady(GetInterstitialAdUnitId());
        }

        private IEnumerator OnRewardedVideoAdClosedDelayedRoutine()
        {
            // Waits one frame before closing.
            yield return null;
            RewardedClosed();
        }

        /// <summary>
        /// Restores time and audio, then clears both callbacks before invoking the closed one, so
        /// that callback can start a new rewarded ad.
        /// </summary>
        private void RewardedClosed()
        {
            Time.timeScale = oldTimeScale;
            AudioListener.volume = oldVolume;
            var closedCallback = curRewardedAdClosedCallback;
            curRewardedAdRewardedCallback = null;
            curRewardedAdClosedCallback = null;
            closedCallback?.Invoke();
        }

        /// <summary>
        /// Keeps the time scale and volume from before the ad and stops both while it shows.
        /// </summary>
        private void PauseForAd()
        {
            // Saved before zeroing, so closing restores the values the game had before the ad.
            oldTimeScale = Time.timeScale;
            oldVolume = AudioListener.volume;
            // A time scale of 0 stops scaled-time updates, and a volume of 0 mutes everything
            // heard through the AudioListener.
            Time.timeScale = 0f;
            AudioListener.volume = 0f;
        }

        /// <summary>
        /// Looks up the settings on every access.
        /// </summary>
        private static GarnodorSettings Settings => GarnodorSettings.FindSettings();
        private static bool IOS => Application.platform == RuntimePlatform.IPhonePlayer;

        /// <summary>
        /// A custom delegate wins. Otherwise the id joins the app data's rewarded id, a fixed
        /// separator and the saved MainLevelId, which becomes "undefined" when it is missing or
        /// empty.
        /// </summary>
        private string GetRewardedAdUnitId()
        {
            if (customRewardedAdUnitDelegate != null)
            {
                return customRewardedAdUnitDelegate.Invoke();
            }

            var levelId = PlayerPrefs.GetString("MainLevelId");

            if (string.IsNullOrEmpty(levelId)) levelId = "undefined";

            return Singleton.Instance.ApplicationData.RewardedAdUnitId + "219f@" + levelId;
        }

        /// <summary>
        /// Banners use the app data id directly, with no level suffix and no custom delegate.
        /// </summary>
        private string GetBannerAdUnitId()
            => Singleton.Instance.ApplicationData.BannerAdUnitId;

        /// <summary>
        /// Built the same way as the rewarded id, from the interstitial id in app data.
        /// </summary>
        private string GetInterstitialAdUnitId()
        {
            if (customInterstitialAdUnitDelegate != null)
            {
                return customInterstitialAdUnitDelegate.Invoke();
            }

            var levelId = PlayerPrefs.GetString("MainLevelId");

            if (string.IsNullOrEmpty(levelId)) levelId = "undefined";

            return Singleton.Instance.ApplicationData.InterstitialAdUnitId + "219f@" + levelId;
        }

        /// <summary>
        /// Any call with true hides the cross promo through the subscription made in Init.
        /// </summary>
        public static void ConsentScreenVisibilityChanged(bool visible) => OnConsentScreenVisibilityChangedEvent?.Invoke(visible);

        #region CrossPromo

        public void ShowCrossPromo(RectTransform crossPromoImage) => isCrossPromoVisible = true;

        public void ShowCrossPromo(float xPercentage,
                                   float yPercentage,
                                   float widthPercentage,
                                   float heightPercentage,
                                   float rotation) => isCrossPromoVisible = true;
        
        /// <summary>
        /// Showing the consent screen hides the cross promo; hiding the screen does not bring it
        /// back.
        /// </summary>
        private void HideCrossPromoOnConsentScreen(bool visible)
        {
            if (visible) HideCrossPromo();
        }

        public void HideCrossPromo() => isCrossPromoVisible = false;

        private bool isCrossPromoVisible;

        #endregion

        #region Nested type: CustomAdUnitDelegate

        /// <summary>
        /// Returns an ad unit id that replaces the level-based interstitial or rewarded id.
        /// </summary>
        public delegate string CustomAdUnitDelegate();

        #endregion
    }
}
