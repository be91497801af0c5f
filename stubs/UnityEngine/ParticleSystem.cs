// Stand-in for UnityEngine.ParticleSystem: nothing is emitted; the main module keeps the duration.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>Main settings; only the duration is kept (Unity's default, 5 seconds).</summary>
        public MainModule main { get; } = new MainModule { duration = 5f };

        public struct MainModule
        {
            public float duration;
        }

        public void Play()
        {
        }

        public void Play(bool withChildren)
        {
        }

        public void Stop()
        {
        }
    }
}
