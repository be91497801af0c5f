// Stand-in for Unity audio: clips and sources as state; nothing is heard. A source plays once Play is called; each clip
// played is printed with the listener's volume.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Print(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Print(clip);

        private static void Print(AudioClip clip) =>
            Debug.Log(FormattableString.Invariant($"[AudioSource] {clip?.name} at volume {AudioListener.volume}"));
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
