using UnityEngine.Events;

namespace Garnodor.Utilities
{
    /// <summary>
    /// The SDK's purchase hooks: OnFirstPurchased(productId, orderId) is raised by the store code on the first purchase.
    /// </summary>
    public class IAP
    {
        public static IAP Instance { get; } = new IAP();

        public readonly UnityEvent<string, string> OnFirstPurchased = new UnityEvent<string, string>();
    }
}
