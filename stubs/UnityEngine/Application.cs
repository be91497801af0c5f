// Stand-in for UnityEngine.Application and Screen: the player's fixed facts; OpenURL prints the URL.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        English = 10
    }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>
        /// Always LinuxPlayer here, so checks for Android or IPhonePlayer are always false.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string productName { get; } = "Game";
        public static string companyName { get; } = "Company";
        public static string identifier { get; } = "com.company.game";
        public static string version { get; } = "1.0.0";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>Where PlayerPrefs and saved files live; the UNITY_PERSISTENT_DATA_PATH variable moves it.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only prints the URL; no browser opens, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit() => PlayerLoop.Quit();

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            callback?.Invoke("", false, "Advertising identifier is not supported on this platform");
            return false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here; Unity reports the real screen size.
        /// </summary>
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }
}
