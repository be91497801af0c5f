// Stand-in for the ad service (MaxSdk, MaxSdkBase, MaxSdkCallbacks): a load completes on a later frame; a show raises
// displayed and revenue, then the reward for a rewarded ad, then hidden; a banner shows only once created and keeps its shown or hidden state;
// its configuration says consent does not apply (a user outside the consent regions).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
    public enum BannerPosition
    {
        BottomCenter
    }

    public enum AdViewPosition
    {
        TopLeft,
        Top,
        TopRight,
        Centered,
        CenterLeft,
        CenterRight,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public class AdInfo
    {
        public string NetworkName => "StandIn";
        /// <summary>
        /// Every ad reports the same network name and a fixed revenue of 0.01 in this stub; MAX
        /// fills AdInfo with what the serving network reports.
        /// </summary>
        public double Revenue => 0.01;
    }

    public class ErrorInfo
    {
    }

    public enum ConsentDialogState
    {
        Applies,
        DoesNotApply
    }

    /// <summary>What the service tells of the user at its start: outside the consent regions here.</summary>
    public class SdkConfiguration
    {
        public ConsentDialogState ConsentDialogState => ConsentDialogState.DoesNotApply;
    }

    public class Reward
    {
    }
}

public class MaxSdk : MaxSdkBase
{
    private static readonly HashSet<string> Ready = new HashSet<string>();
    private static readonly HashSet<string> Banners = new HashSet<string>();
    private static readonly HashSet<string> Created = new HashSet<string>();
    private static Runner _runner;

    static MaxSdk() => PlayerLoop.Resetting += () =>
    {
        Ready.Clear();
        Banners.Clear();
        Created.Clear();
        _runner = null;
    };

    public static void SetSdkKey(string sdkKey) => Print("SetSdkKey " + sdkKey);

    public static void InitializeSdk()
    {
        Print("InitializeSdk");
        // The initialized callback runs at once inside InitializeSdk and takes no argument, unlike
        // MAX, which raises it later and passes the SdkConfiguration.
        MaxSdkCallbacks.OnSdkInitializedEvent?.Invoke();
    }

    public static SdkConfiguration GetSdkConfiguration() => new SdkConfiguration();

    public static void SetHasUserConsent(bool hasUserConsent) => Print("SetHasUserConsent " + hasUserConsent);

    /// <summary>
    /// Only prints; no debugger screen opens, unlike MAX.
    /// </summary>
    public static void ShowMediationDebugger() => Print("ShowMediationDebugger");

    public static void CreateBanner(string adUnitId, BannerPosition position)
    {
        Created.Add(adUnitId);
        Print($"CreateBanner {adUnitId} {position}");
    }

    public static void SetBannerBackgroundColor(string adUnitId, Color color) => Print($"SetBannerBackgroundColor {adUnitId} {color}");

    public static void ShowBanner(string adUnitId)
    {
        if (Created.Contains(adUnitId) && Banners.Add(adUnitId)) Print("ShowBanner " + adUnitId);
    }

    public static void HideBanner(string adUnitId)
    {
        if (Banners.Remove(adUnitId)) Print("HideBanner " + adUnitId);
    }

    public static void LoadInterstitial(string adUnitId) => Load(adUnitId, MaxSdkCallbacks.Interstitial);
    public static void LoadRewardedAd(string adUnitId) => Load(adUnitId, MaxSdkCallbacks.Rewarded);
    public static bool IsInterstitialReady(string adUnitId) => Ready.Contains(adUnitId);
    public static bool IsRewardedAdReady(string adUnitId) => Ready.Contains(adUnitId);
    public static void ShowInterstitial(string adUnitId) => Show(adUnitId, MaxSdkCallbacks.Interstitial, false);
    public static void ShowRewardedAd(string adUnitId) => Show(adUnitId, MaxSdkCallbacks.Rewarded, true);

    private static void Load(string adUnitId, MaxSdkCallbacks.AdEvents events)
    {
        if (!_runner)
        {
            var go = new GameObject("MaxSdk");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }

        // A load always succeeds one frame later, so OnAdLoadFailedEvent is never raised here,
        // whereas MAX reports failed loads through it.
        _runner.StartCoroutine(NextFrame(() =>
        {
            Ready.Add(adUnitId);
            Print("Loaded " + adUnitId);
            events.OnAdLoadedEvent?.Invoke(adUnitId, new AdInfo());
        }));
    }

    private static IEnumerator NextFrame(Action action)
    {
        yield return null;
        action();
    }

    private static void Show(string adUnitId, MaxSdkCallbacks.AdEvents events, bool rewarded)
    {
        var info = new AdInfo();
        if (!Ready.Remove(adUnitId))
        {
            events.OnAdDisplayFailedEvent?.Invoke(adUnitId, new ErrorInfo(), info);
            return;
        }

        Print("Show " + adUnitId);
        events.OnAdDisplayedEvent?.Invoke(adUnitId, info);
        events.OnAdRevenuePaidEvent?.Invoke(adUnitId, info);
        if (rewarded) events.OnAdReceivedRewardEvent?.Invoke(adUnitId, new Reward(), info);
        events.OnAdHiddenEvent?.Invoke(adUnitId, info);
    }

    private static void Print(string message) => Debug.Log("[MaxSdk] " + message);

    private sealed class Runner : MonoBehaviour
    {
    }
}

public static class MaxSdkCallbacks
{
    public class AdEvents
    {
        public Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent, OnAdDisplayedEvent, OnAdClickedEvent, OnAdHiddenEvent, OnAdRevenuePaidEvent;
        public Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;
    }

    public static Action OnSdkInitializedEvent;
    public static AdEvents Interstitial, Rewarded, Banner, MRec;

    static MaxSdkCallbacks()
    {
        Reset();
        PlayerLoop.Resetting += Reset;
    }

    private static void Reset()
    {
        OnSdkInitializedEvent = null;
        Interstitial = new AdEvents();
        Rewarded = new AdEvents();
        Banner = new AdEvents();
        MRec = new AdEvents();
    }
}
