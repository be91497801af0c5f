/*
 * A single shared instance holds public delegate fields that other code subscribes to or raises.
 * Every field starts as an empty delegate, so raising one never needs a null check. Because these
 * are fields and not events, any caller can also invoke them or replace a whole handler list with
 * plain assignment.
 */
using System;
using System.Collections.Generic;

namespace Garnodor
{
    /// <summary>
    /// Hooks Analytics raises for the rest of the SDK; each does nothing until someone subscribes.
    /// </summary>
    public class Events
    {
        /// <summary>
        /// Created once at type initialisation and never reset, so subscriptions last as long as
        /// the process.
        /// </summary>
        public static Events Instance { get; } = new Events();

        public Action onInit = delegate { };
        public Action<double> onAdShown = delegate { };
        public Action<double> onAdMonetization = delegate { };
        public Action<IDictionary<string, object>> onLogHardwareInfo = delegate { };
        public Action<string, double> onMakePurchase = delegate { };
        public Action<string> onScreenName = delegate { };
        public Action<int> onAdWatchedCountChanged = delegate { };
        public Action<int> onLevelMaxClearedChanged = delegate { };
        public Action<int> onLevelClearedChanged = delegate { };
        public Action<int> onLevelCurrentChanged = delegate { };
        public Action<int> onLevelsClearedChanged = delegate { };
    }
}
