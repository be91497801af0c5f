using UnityEngine;

namespace Runtime.Model
{
    /// <summary>
    /// Device and build settings the debug panel shows; the two batching choices are kept in
    /// PlayerPrefs by Save.
    /// </summary>
    public static class Settings
    {
        public static bool isFirstLoad;
        public static bool useSrpBatcher = PlayerPrefs.GetInt(nameof(useSrpBatcher)) == 1;
        public static bool dynamicBatching = PlayerPrefs.GetInt(nameof(dynamicBatching)) == 1;
        public static string appCurrentVersion = Application.version;

        public static void Save()
        {
            PlayerPrefs.SetInt(nameof(useSrpBatcher), useSrpBatcher ? 1 : 0);
            PlayerPrefs.SetInt(nameof(dynamicBatching), dynamicBatching ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
