using Garnodor.Editor;
using UnityEngine;

namespace Garnodor
{
    /// <summary>
    /// The SDK's shared application data.
    /// </summary>
    public class Singleton
    {
        public static Singleton Instance { get; } = new Singleton();

        public ApplicationData ApplicationData { get; } = new ApplicationData();
    }

    /// <summary>
    /// The ad unit IDs from the settings for the platform the game runs on (iOS, else Android).
    /// </summary>
    public class ApplicationData
    {
        private static GarnodorSettings Settings => GarnodorSettings.FindSettings();
        private static bool IOS => Application.platform == RuntimePlatform.IPhonePlayer;

        public string RewardedAdUnitId => IOS ? Settings.ApplovinRewardedAdUnitIOSId : Settings.ApplovinRewardedAdUnitAndroidId;
        public string InterstitialAdUnitId => IOS ? Settings.ApplovinInterstitialAdUnitIOSId : Settings.ApplovinInterstitialAdUnitAndroidId;
        public string BannerAdUnitId => IOS ? Settings.ApplovinBannerAdUnitIOSId : Settings.ApplovinBannerAdUnitAndroidId;
    }
}
