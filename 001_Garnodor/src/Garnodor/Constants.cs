using UnityEngine;
using System.Collections.Generic;

namespace Garnodor{
    /// <summary>
    /// PlayerPrefs key names and asset paths. Renaming a key makes stored values unreadable on
    /// existing installs.
    /// </summary>
    static internal class Constants{

        static internal class Keys{
            static public string userID = "GarnoDor_UserID";

            static public string analyticsCachedCounter = "GarnoDor_CachedCounter";
            static public string analyticsSessionNumber = "GarnoDor_SessionNumber";

            static public string analyticsLastLevelPlayed = "GarnoDor_LastLevelPlayed";
            static public string timezone = "GarnoDor_Timezone";
            /// <summary>
            /// Unlike the other keys, this one has no prefix. Install-date and retention logic read
            /// it under exactly this name.
            /// </summary>
            static public string installDate = "install_date";
            static public string analyticsConsent = "GarnoDor_AnalyticsConsent";
            static public string advertisingConsent = "GarnoDor_AdvertisingConsent";
        }
        static internal class Paths{
            /// <summary>
            /// The path is relative to a Resources folder and has no file extension, as
            /// Resources.Load requires.
            /// </summary>
            static public string settingsFile = "Garnodor/Garnodor Settings";
        }

        /// <summary>
        /// Each of the nine MAX banner positions maps to the matching UI anchor, one to one. A
        /// position missing from the map throws on indexer lookup.
        /// </summary>
        static public Dictionary<MaxSdkBase.AdViewPosition, TextAnchor> bannerTypeMap = new Dictionary<MaxSdkBase.AdViewPosition, TextAnchor>()
        {
            {MaxSdkBase.AdViewPosition.TopLeft, TextAnchor.UpperLeft},
            {MaxSdkBase.AdViewPosition.Top, TextAnchor.UpperCenter},
            {MaxSdkBase.AdViewPosition.TopRight, TextAnchor.UpperRight},
            {MaxSdkBase.AdViewPosition.Centered, TextAnchor.MiddleCenter},
            {MaxSdkBase.AdViewPosition.CenterLeft, TextAnchor.MiddleLeft},
            {MaxSdkBase.AdViewPosition.CenterRight, TextAnchor.MiddleRight},
            {MaxSdkBase.AdViewPosition.BottomLeft, TextAnchor.LowerLeft},
            {MaxSdkBase.AdViewPosition.Bottom, TextAnchor.LowerCenter},
            {MaxSdkBase.AdViewPosition.BottomRight, TextAnchor.LowerRight}
        };
    }
}
