using Runtime.Constants;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Controller.Audio
{
    /// <summary>
    /// Plays the game's sound effects by clip index, the index of a SoundType in the sound list, through an
    /// AudioSource of its own.
    /// </summary>
    public static class AudioController
    {
        private static AudioSource _audioSource;

        public static void PlayAudio(int clipIndex)
        {
            if (!_audioSource) _audioSource = new GameObject(nameof(AudioController)).AddComponent<AudioSource>();
            _audioSource.PlayOneShot(Resources.Load<CD_SoundList>(Paths.CD_SOUNDLIST).sounds[(SoundType)clipIndex]);
        }
    }
}
