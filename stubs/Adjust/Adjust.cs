// Stand-in for the Adjust attribution service (com.adjust.sdk): sends nothing before start; once started it prints
// what it is sent and, on a later frame, answers the attribution delegate with the install's (organic) attribution,
// once an install.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox
    }

    public enum AdjustLogLevel
    {
        Verbose
    }

    public class AdjustConfig
    {
        internal readonly string appToken;
        internal readonly AdjustEnvironment environment;
        internal Action<AdjustAttribution> attributionChangedDelegate;

        /// <summary>
        /// In this stub allowSuppressLogLevel is ignored, while the Adjust SDK uses it to allow the
        /// Suppress log level.
        /// </summary>
        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        /// <summary>
        /// setLogLevel has an empty body in this stub, so the level never changes what gets logged,
        /// unlike the Adjust SDK, which sets how much it logs.
        /// </summary>
        public void setLogLevel(AdjustLogLevel logLevel)
        {
        }

        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate) =>
            this.attributionChangedDelegate = attributionChangedDelegate;
    }

    public class AdjustEvent
    {
        internal readonly string eventToken;
        public AdjustEvent(string eventToken) => this.eventToken = eventToken;
    }

    public class AdjustAttribution
    {
        public string network;
        public string trackerName;
        public string campaign;
        public string creative;
    }

    public static class Adjust
    {
        private const string AttributionKey = "adjust_attribution";
        private static bool started;
        private static AdjustAttribution attribution;

        static Adjust() => PlayerLoop.Resetting += () =>
        {
            started = false;
            attribution = null;
        };

        public static void start(AdjustConfig config)
        {
            started = true;
            Record($"start {config.appToken} {config.environment}");
            var service = new GameObject("Adjust");
            Object.DontDestroyOnLoad(service);
            service.AddComponent<Service>().config = config;
        }

        public static void trackEvent(AdjustEvent adjustEvent) => Record("trackEvent " + adjustEvent.eventToken);

        public static AdjustAttribution getAttribution() => attribution;

        public static AdjustEnvironment getEnvironment() => AdjustEnvironment.Sandbox;

        public static void setTestOptions(Dictionary<string, string> testOptions) =>
            Record("setTestOptions " + string.Join(",", testOptions.Select(o => o.Key + "=" + o.Value)));

        private static void Record(string call)
        {
            if (started) Debug.Log("[Adjust] " + call);
        }

        /// <summary>The service's answer: the attribution reaches the delegate on the frame after start.</summary>
        private sealed class Service : MonoBehaviour
        {
            internal AdjustConfig config;

            private void Start()
            {
                attribution = new AdjustAttribution { network = "Organic", trackerName = "Organic", campaign = "", creative = "" };
                // The delegate hears of a changed attribution only: once an install, the service keeping it since.
                if (PlayerPrefs.GetString(AttributionKey) == attribution.network) return;
                PlayerPrefs.SetString(AttributionKey, attribution.network);
                Record("attribution " + attribution.network);
                config.attributionChangedDelegate?.Invoke(attribution);
            }
        }
    }
}
