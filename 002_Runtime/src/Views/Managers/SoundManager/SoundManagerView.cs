/*
 * Plays clips through a fixed ring of audio sources that are instantiated from a prefab during
 * Init, each play taking the next source in turn. Init must run before any play call, since it
 * stores the clip dictionary and fills the source array.
 */
using System.Collections.Generic;
using DG.Tweening;
using Runtime.Enums;
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;

namespace Runtime.Views.Managers.SoundManager
{
    public class SoundManagerView : MVCView
    {
        /// <summary>
        /// This is the number of sources to create and the point where the ring wraps; audioSources
        /// must be at least this long.
        /// </summary>
        public int audioSourceCount;
        [SerializeField] private AudioSource pfAudioSource;

        [SerializeField] private AudioSource[] audioSources;
        private int _nextAudioSourceIndex;
        private Dictionary<SoundType, AudioClip> _clips;

        private Dictionary<GameObject, AudioSource> _attachedSounds = new Dictionary<GameObject, AudioSource>();

        public void Init(Dictionary<SoundType, AudioClip> audioClips)
        {
            _clips = audioClips;
            InitAudioSources();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// The source is not moved, so it keeps whatever position the last PlayClipAt gave it.
        /// </summary>
        public void PlayClipSpatial(SoundType soundType, float pitch = 1f, float volume = 1f)
        {
            var source = GetNextAudioSource();

            source.pitch = pitch;
            source.loop = false;
            source.PlayOneShot(_clips[soundType], volume);
        }

        public void PlayClipAt(Vector3 position, SoundType soundType, float pitch = 1f, float volume = 1f)
        {
            var source = GetNextAudioSource();
            source.transform.position = position;
            source.pitch = pitch;
            source.loop = false;
            source.PlayOneShot(_clips[soundType], volume);
        }

        private AudioSource GetNextAudioSource()
        {
            // Round robin: with audioSourceCount 3 the indices go 0, 1, 2, 0, so a source can be
            // reused while it is still playing.
            var source = audioSources[_nextAudioSourceIndex++];

            if (_nextAudioSourceIndex >= audioSourceCount) _nextAudioSourceIndex = 0;

            return source;
        }

        private void InitAudioSources()
        {
            for (int i = 0; i < audioSourceCount; i++)
            {
                var newAudioSource = Instantiate(pfAudioSource, transform);
                audioSources[i] = newAudioSource;
            }
        }
    }
}
