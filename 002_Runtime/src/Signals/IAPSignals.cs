/*
 * Holds the in-app purchase signals: a no-ads purchase request carrying a string, plus update and
 * restore notifications.
 */
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    public class IAPSignals
    {
        public readonly Signal<string> PurchaseNoAds = new Signal<string>();
        public readonly Signal UpdatedPurchases = new Signal();
        public readonly Signal RestorePurchases = new Signal();
    }
}
