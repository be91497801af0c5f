using System;
using DG.Tweening;

namespace Runtime.Extensions
{
    public static class MonoBehaviourExtension
    {
        /// <summary>
        /// Runs the action once the seconds have passed on the frame loop.
        /// </summary>
        public static void DoAfterSeconds(Action action, float seconds)
        {
            DOTween.Sequence().AppendInterval(seconds).AppendCallback(() => action());
        }
    }
}
