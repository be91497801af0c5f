/*
 * Holds the sound lookups: a clip table from a sound-list asset loaded from Resources at
 * construction, a settable clip table, and audio sources keyed by position.
 */
using System.Collections.Generic;
using Runtime.Constants;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.SoundModel
{
    public class SoundModel : ISoundModel
    {
        private CD_SoundList _soundList;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _soundList = Resources.Load<CD_SoundList>(Paths.CD_SOUNDLIST);
        }

        public Dictionary<SoundType, AudioClip> GetSoundList() => _soundList.sounds;

        public Dictionary<SoundType, AudioClip> AudioClips { get; set; }

        /// <summary>
        /// The dictionary is created with the model and has no setter, so it can only be changed in
        /// place.
        /// </summary>
        public Dictionary<Vector3, AudioSource> AttachedSounds { get; } = new Dictionary<Vector3, AudioSource>();
    }
}
