/*
 * Plays an assigned hit particle system on request; subclasses override the hit to add effects.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class BulletHolder : MonoBehaviour
    {
        [SerializeField] protected ParticleSystem hitParticle;

        public virtual void PlayHitParticle() => hitParticle.Play();
    }
}
