// Stand-in for the maker's MVC framework prefs helpers (MVC.Base.Runtime.Concrete.Data.Prefs): value objects kept in
// PlayerPrefs as JSON, under their class name or a given key.
using UnityEngine;

namespace MVC.Base.Runtime.Concrete.Data.Prefs
{
    public static class PrefsExtensions
    {
        /// <summary>The stored value object, or a new one when nothing is stored.</summary>
        public static T LoadPlayerPrefs<T>(this object owner) where T : new()
        {
            owner.LoadPlayerPrefs(typeof(T).Name, out T value);
            return value;
        }

        /// <summary>Reads the value object stored under the key; false, and a new one, when nothing is stored.</summary>
        public static bool LoadPlayerPrefs<T>(this object owner, string key, out T value) where T : new()
        {
            value = PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key)) : default;
            if (value != null) return true;
            value = new T();
            return false;
        }

        public static void SavePlayerPrefs<T>(this object owner, T value) => owner.SavePlayerPrefs(typeof(T).Name, value);

        public static void SavePlayerPrefs<T>(this object owner, string key, T value) => PlayerPrefs.SetString(key, JsonUtility.ToJson(value));

        public static bool Exists(this object owner, string key) => PlayerPrefs.HasKey(key);
    }
}
