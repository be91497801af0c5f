/*
 * Project-wide settings asset that holds store accounts and the ad, analytics, purchase,
 * notification and A/B test configuration. It is edited in the inspector and loaded at run time
 * through Resources by FindSettings. Platform-specific values come in iOS and Android pairs, and
 * the ADJUST_APP_TOKEN and BUNDLE_ID properties pick between stored values each time they are
 * read. advertisingIdentifier is not serialized, so it starts null on every load.
 */
using GarnoDor.Attributes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Garnodor.Editor
{
    public class GarnodorSettings : ScriptableObject
    {
        /// <summary>
        /// FindSettings does not read this constant; it loads from Constants.Paths.settingsFile
        /// instead.
        /// </summary>
        public const string GarnodorSettingsPath = "GarnodorSettings.asset";

        [SerializeField] public GooglePlayAccount GooglePlayAccount;

        [SerializeField] public AppstoreAccount AppstoreAccount;

        [SerializeField] public bool CrossPromoEnabled;

        [SerializeField] public bool ManualAdManagerInit;

        /// <summary>
        /// The initializer only applies to newly created assets. An existing asset keeps its saved
        /// value of 2 or whatever was entered.
        /// </summary>
        [SerializeField] public float InterstitialReloadAttemptInterval = 2;

        [SerializeField] public string AdmobAppAndroidID;

        [SerializeField] public string AdmobAppIOSID;
        [SerializeField] public bool ManualPurchaseManagerInit;

        /// <summary>
        /// A new asset starts with three product entries, and each one is typed as a subscription.
        /// </summary>
        [SerializeField] public List<ProductData> Products = new List<ProductData>() { new ProductData { ProductType = ProductType.Subscription}, new ProductData { ProductType = ProductType.Subscription }, new ProductData { ProductType = ProductType.Subscription } };

        [SerializeField] public Sprite GameLogo;

        [SerializeField] public float GDPRBannerPosY;

        [SerializeField] public float GDPRBannerAnchorY;

        [SerializeField] public bool GDPRTestEnabled;
        
        [SerializeField] public string CustomBundleID;

        [SerializeField] public float PushInterval = 30;

        /// <summary>
        /// The default is WARNING, the second of the four severities.
        /// </summary>
        [SerializeField] public LogLevel LogLevel = LogLevel.WARNING;

        [SerializeField] public List<ABTestElement> ABTestElements;
        [SerializeField] public List<ExperimentElement> ExperimentElements;

        [SerializeField] public string ApplovinSDKKey;

        [SerializeField] public string ApplovinInterstitialAdUnitIOSId;
        [SerializeField] public string ApplovinRewardedAdUnitIOSId;
        [SerializeField] public string ApplovinBannerAdUnitIOSId;


        [SerializeField] public string ApplovinInterstitialAdUnitAndroidId;
        [SerializeField] public string ApplovinRewardedAdUnitAndroidId;
        [SerializeField] public string ApplovinBannerAdUnitAndroidId;

        [SerializeField] public string AdjustAndroidToken;
        [SerializeField] public string AdjustIOSToken;

        [SerializeField] public string AdjustIOSPurchaseEventToken;
        [SerializeField] public string AdjustAndroidPurchaseEventToken;

        [SerializeField] public string DeltaDNADevKey;
        [SerializeField] public string DeltaDNALiveKey;
        [SerializeField] public string DeltaDNAAPIURL;

        [SerializeField] public bool AsanaIntegration;

        [SerializeField] public bool NotificationsEnabled;

        [SerializeField] public string NotificationTitle;
        [SerializeField] public string NotificationMessage;
        
        /// <summary>
        /// Each event kind has an iOS list and a matching Android list. Each EventTokenInfo entry
        /// holds a count plus Adjust and Firebase tokens.
        /// </summary>
        [SerializeField] public List<EventTokenInfo> ClickInterstitialEventsiOS;
        [SerializeField] public List<EventTokenInfo> WatchInterstitialEventsiOS;

        [SerializeField] public List<EventTokenInfo> ClickRewardedEventsiOS;
        [SerializeField] public List<EventTokenInfo> WatchRewardedEventsiOS;

        [SerializeField] public List<EventTokenInfo> LevelAchievedEventsiOS;
        [SerializeField] public List<EventTokenInfo> RetentionEventsiOS;

        [SerializeField] public List<EventTokenInfo> ClickInterstitialEventsAndroid;
        [SerializeField] public List<EventTokenInfo> WatchInterstitialEventsAndroid;

        [SerializeField] public List<EventTokenInfo> ClickRewardedEventsAndroid;
        [SerializeField] public List<EventTokenInfo> WatchRewardedEventsAndroid;

        [SerializeField] public List<EventTokenInfo> LevelAchievedEventsAndroid;
        [SerializeField] public List<EventTokenInfo> RetentionEventsAndroid;

        [SerializeField] public string ADJUST_SESSION;
        [SerializeField] public string ADJUST_INTERSTITIAL;
        [SerializeField] public string ADJUST_REWARDED;

        [SerializeField] public string PackageName;
        [SerializeField] public bool NeedTranslate;

        [SerializeField] public string MachineLearningFeatureEndpoint;
        [SerializeField] public string MachineLearningRevenueEndpoint;

        /// <summary>
        /// This list is separate from ABTestElements and holds ABTest entries, not ABTestElement
        /// values.
        /// </summary>
        [SerializeField] public List<ABTest> abTests = new List<ABTest>();

        /// <summary>
        /// Written at run time, once the device reports it.
        /// </summary>
        [System.NonSerialized] public string advertisingIdentifier;

        /// <summary>
        /// Returns the iOS token only on the iPhone player. Every other platform, including the
        /// editor, gets the Android token.
        /// </summary>
        public string ADJUST_APP_TOKEN => Application.platform == RuntimePlatform.IPhonePlayer ? AdjustIOSToken : AdjustAndroidToken;
        /// <summary>
        /// A null or empty CustomBundleID falls back to Application.identifier; any other value
        /// overrides it.
        /// </summary>
        public string BUNDLE_ID => string.IsNullOrEmpty(CustomBundleID) ? Application.identifier : CustomBundleID;
        public string applicationVersion => Application.version;

        /// <summary>
        /// Resources.Load returns null when no asset of this type exists at that path under a
        /// Resources folder, so callers must handle null.
        /// </summary>
        public static GarnodorSettings FindSettings() => Resources.Load<GarnodorSettings>(Constants.Paths.settingsFile);



        /// <summary>
        /// The body is empty, so an editor reset leaves only the field initializers' defaults.
        /// </summary>
        void Reset()
        {

        }
    }
}
