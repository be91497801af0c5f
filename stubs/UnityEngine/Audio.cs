// Stand-in for Unity audio: clips and sources as state; nothing is heard. A source plays once Play is called.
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

        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
