/*
 * Small helpers: a random string drawn from a fixed 62-character alphabet using Unity's random
 * generator, dictionary extensions for bulk add and removal by predicate, and a console logger
 * with a rich-text colour wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Garnodor
{
    public static class Util
    {
        private const string AlphaNumeric = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// Each character is picked independently with the int overload of Random.Range, whose
        /// upper bound is exclusive, so indices 0 to 61 are all reachable; length 0 yields an empty
        /// string and a negative length throws from Enumerable.Range.
        /// </summary>
        public static string RandomAlphaNumericString(int length) =>
            new string(Enumerable.Range(0, length).Select(_ => AlphaNumeric[UnityEngine.Random.Range(0, AlphaNumeric.Length)]).ToArray());
    }

    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds every entry of other; a key already present makes Add throw.
        /// </summary>
        public static void AddRange(this IDictionary<string, object> dictionary, Dictionary<string, object> other)
        {
            foreach (var entry in other) dictionary.Add(entry.Key, entry.Value);
        }

        public static void RemoveAll(this Dictionary<string, object> dictionary, Func<KeyValuePair<string, object>, bool> match)
        {
            // Matches are copied with ToList first, because removing keys while enumerating the
            // dictionary itself would throw.
            foreach (var entry in dictionary.Where(match).ToList()) dictionary.Remove(entry.Key);
        }
    }

    /// <summary>
    /// The SDK's console log, with Unity rich-text colours.
    /// </summary>
    public static class CLog
    {
        public static void Log(string message) => Debug.Log(message);

        /// <summary>
        /// Example: "Hi".Color("red") gives "&lt;color=red&gt;Hi&lt;/color&gt;"; the colour text is
        /// inserted as given.
        /// </summary>
        public static string Color(this string text, string color) => $"<color={color}>{text}</color>";
    }
}
