/*
 * Spawns a copy of the pooled explosion prefab and shakes that copy's virtual camera. Init moves
 * this object to HitPointCallback, triggers the copy and raises OnParticlesDie five seconds later.
 * The shake raises the copy's noise amplitude from 0 to 60 over 2.5 seconds, then lowers it back
 * over the next 2.5. When the copy's duration is positive, its particles stop after that many
 * seconds.
 */
using Cinemachine;
using DG.Tweening;
using DG.Tweening.Core;
using Runtime.Manager;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Specials
{
    public class NukeBombExplosion : MonoBehaviour
    {
        [SerializeField] private ParticleSystem particleRoot;
        public CinemachineVirtualCamera nukeCamera;
        public float duration;
        private Tween _delayTween;

        public void NukeGoBrrr()
        {
            var explosionInstance = Instantiate(ManagerProvider.Instance.PoolManager.GetPrefab<NukeBombExplosion>(),
                transform.position, transform.rotation);
            explosionInstance.gameObject.SetActive(true);
            // Each half of this five-second window drives one ramp: up first, then down after a
            // delay of the same length.
            const float fixedDuration = 5;
            var multiChannelPerlin = explosionInstance.nukeCamera
                .GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            DOSetter<float> setAmplitude = value => multiChannelPerlin.m_AmplitudeGain = value;
            DOTween.To(setAmplitude, 0, 60, fixedDuration / 2);
            DOTween.To(setAmplitude, 60, 0, fixedDuration / 2)
                .SetDelay(fixedDuration / 2)
                .OnComplete(() => multiChannelPerlin.m_AmplitudeGain = 0);
            // The stop tween is stored on the spawned copy, so it is that copy's OnDisable that
            // kills it.
            if (explosionInstance.duration > 0)
            {
                explosionInstance._delayTween = DOVirtual.DelayedCall(explosionInstance.duration,
                    explosionInstance.particleRoot.Stop);
            }
            else
            {
                explosionInstance._delayTween = null;
            }
        }

        /// <summary>
        /// Raised once the explosion has played out.
        /// </summary>
        public event System.Action OnParticlesDie;
        public Vector3 HitPointCallback;

        /// <summary>
        /// Sets the explosion off at HitPointCallback; it plays out with the five-second shake.
        /// </summary>
        public void Init()
        {
            transform.position = HitPointCallback;
            NukeGoBrrr();
            DOVirtual.DelayedCall(5f, () => OnParticlesDie?.Invoke());
        }

        private void OnDisable()
        {
            _delayTween?.Kill();
        }
    }
}
