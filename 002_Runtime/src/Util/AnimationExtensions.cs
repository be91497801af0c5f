using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Runtime.Util
{
    public static class AnimationExtensions
    {
        /// <summary>
        /// Tweens the target's local scale to scale over duration seconds.
        /// </summary>
        public static Tween SetScale(Transform target, Vector3 scale, float duration) => target.DOScale(scale, duration);

        public static void Enumerate<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
