/*
 * Remembers which ids have been interacted with or updated, as two string sets stored in
 * PlayerPrefs as JSON under separate keys. Load runs from the PostConstruct hook; it starts both
 * sets empty and replaces each with the stored one when its key exists. SetInteracted and
 * SetUpdated add the id and then write both sets, so a duplicate id changes nothing but still
 * rewrites storage. Clear deletes both keys and reloads, which leaves both sets empty.
 */
using System.Collections.Generic;
using Runtime.Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Model.AnalyticsModel
{
    public partial class AnalyticsModel : IAnalyticsModel, ISaveLoad
    {
        private const string keyInteract = "analytics_interact";
        private const string keyUpdate = "analytics_update";
        private HashSet<string> _hasInteracted;
        private HashSet<string> _hasUpdated;

        public AllLevelsTimerModel AllLevelsTimerModel { get; } = new AllLevelsTimerModel();

        /// <summary>
        /// True once either key exists, even if the stored sets are empty; after Clear it stays
        /// false until the next Set call saves.
        /// </summary>
        public bool HasSavedProgress
        {
            get { return HasAnySavedKey(); }
        }


        [PostConstruct]
        private void OnPostConstruct()
        {
            Load();
        }

        private bool HasAnySavedKey()
        {
            return PlayerPrefs.HasKey(keyInteract) || PlayerPrefs.HasKey(keyUpdate);
        }

        public void Save()
        {
            // Load turns the stored string back into bytes as UTF-8, so the string written here
            // has to hold the JSON in that form.
            var json = SerializationUtility.SerializeValue(_hasUpdated, DataFormat.JSON);
            PlayerPrefs.SetString(keyUpdate, json.ToUnityString());
            json = SerializationUtility.SerializeValue(_hasInteracted, DataFormat.JSON);
            PlayerPrefs.SetString(keyInteract, json.ToUnityString());
        }

        public void Load()
        {
            _hasUpdated = new HashSet<string>();
            _hasInteracted = new HashSet<string>();
            if (PlayerPrefs.HasKey(keyInteract))
            {
                var data = PlayerPrefs.GetString(keyInteract);
                var bytes = System.Text.Encoding.UTF8.GetBytes(data);
                _hasInteracted = SerializationUtility.DeserializeValue<HashSet<string>>(bytes, DataFormat.JSON);
            }

            if (PlayerPrefs.HasKey(keyUpdate))
            {
                var data = PlayerPrefs.GetString(keyUpdate);
                var bytes = System.Text.Encoding.UTF8.GetBytes(data);
                _hasUpdated = SerializationUtility.DeserializeValue<HashSet<string>>(bytes, DataFormat.JSON);
            }
        }

        public void Clear()
        {
            PlayerPrefs.DeleteKey(keyUpdate);
            PlayerPrefs.DeleteKey(keyInteract);
            Load();
        }

        /// <summary>
        /// Both sets are null until Load has run.
        /// </summary>
        public bool HasInteractedBefore(string id)
        {
            return _hasInteracted.Contains(id);
        }

        public void SetInteracted(string id)
        {
            _hasInteracted.Add(id);
            Save();
        }

        public bool HasUpdatedBefore(string id)
        {
            return _hasUpdated.Contains(id);
        }

        public void SetUpdated(string id)
        {
            _hasUpdated.Add(id);
            Save();
        }
    }
}
