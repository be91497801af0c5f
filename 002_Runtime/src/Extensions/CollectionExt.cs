/*
 * Array and sequence helpers. GetRandomFromArray gives every index an equal chance, but it throws
 * IndexOutOfRangeException on an empty array because Random.Range(0, 0) returns 0. IsNullOrEmpty
 * stops after the first element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Runtime.Extensions
{
    public static class CollectionExt
    {
        public static T GetRandomFromArray<T>(this T[] array) => array[UnityEngine.Random.Range(0, array.Length)];

        public static void ForEach<T>(this T[] array, Action<T> action) => Array.ForEach(array, action);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable) => enumerable == null || !enumerable.Any();
    }
}
