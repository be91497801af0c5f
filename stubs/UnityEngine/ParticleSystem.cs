// Stand-in for UnityEngine.ParticleSystem: whether it plays, as state; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Play(bool withChildren) => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
