using System;
using System.Linq;
using Garnodor.Editor;
using UnityEngine;

namespace Garnodor
{
    /// <summary>
    /// The player's keys and the SDK's per-player choices: ML experiments, token, package, notifications.
    /// </summary>
    public static class GarnodorKeys
    {
        /// <summary>
        /// The settings' experiments the player takes part in: each player draws once per experiment, kept in
        /// PlayerPrefs, and takes part when the draw is under the experiment's Percent.
        /// </summary>
        public static Experiment[] GetActiveExperiments() => GarnodorSettings.FindSettings().ExperimentElements.Where(e =>
        {
            var key = "GarnoDor_Experiment_" + e.ExperimentID;
            if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetFloat(key, UnityEngine.Random.Range(0f, 100f));
            return PlayerPrefs.GetFloat(key) < e.Percent;
        }).Select(e => new Experiment { id = e.ExperimentID }).ToArray();

        /// <summary>
        /// The player's ID, made on first use.
        /// </summary>
        public static string Token()
        {
            if (!PlayerPrefs.HasKey(Constants.Keys.userID)) PlayerPrefs.SetString(Constants.Keys.userID, Util.RandomAlphaNumericString(24));
            return PlayerPrefs.GetString(Constants.Keys.userID);
        }

        public static string PackageName() => Application.identifier;

        public static string Platform() => Application.platform.ToString();

        /// <summary>
        /// The settings' reminder, PushInterval hours from now, when notifications are enabled.
        /// </summary>
        public static Notification[] GetNotification(string group, int difficulty, string levelMode, string levelName)
        {
            var settings = GarnodorSettings.FindSettings();
            if (!settings.NotificationsEnabled) return null;
            return new[] { new Notification { Title = settings.NotificationTitle, Content = settings.NotificationMessage, FireTime = DateTime.Now.AddHours(settings.PushInterval) } };
        }
    }
}
