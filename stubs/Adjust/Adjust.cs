// Stand-in for the Adjust attribution service (com.adjust.sdk): prints what it is sent; it reports no attribution of
// its own.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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

        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void setLogLevel(AdjustLogLevel logLevel)
        {
        }

        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate)
        {
        }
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
        public static void start(AdjustConfig config) => Record($"start {config.appToken} {config.environment}");

        public static void trackEvent(AdjustEvent adjustEvent) => Record("trackEvent " + adjustEvent.eventToken);

        public static AdjustAttribution getAttribution() => null;

        public static AdjustEnvironment getEnvironment() => AdjustEnvironment.Sandbox;

        public static void setTestOptions(Dictionary<string, string> testOptions) =>
            Record("setTestOptions " + string.Join(",", testOptions.Select(o => o.Key + "=" + o.Value)));

        private static void Record(string call) => Debug.Log("[Adjust] " + call);
    }
}
