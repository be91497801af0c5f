// Stand-in for UnityEngine.ParticleSystem: whether it plays, as state; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>Main settings; only the duration is kept (Unity's default, 5 seconds).</summary>
        public MainModule main { get; } = new MainModule { duration = 5f };

        public struct MainModule
        {
            public float duration;
        }

        public void Play() => isPlaying = true;

        public void Play(bool withChildren) => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
