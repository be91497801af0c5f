using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Sits on a rewarded-ad button and tells its listeners when the ad paid out.
    /// </summary>
    public class RewardedHandler : MonoBehaviour
    {
        public UnityAction AdRewardSucceeded;
        public UnityAction onAdRewarded;
    }
}
