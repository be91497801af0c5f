using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Bullet holder that owns a hit particle; subclasses override PlayHitParticle to change how a
    /// hit is shown.
    /// </summary>
    public class BulletHolder : MonoBehaviour
    {
        // Fields
        [SerializeField] protected ParticleSystem hitParticle; // 0x18

        // RVA: 0xAF0694 Offset: 0xAF0694 VA: 0xAF0694 Slot: 4
        public virtual void PlayHitParticle() => hitParticle.Play();
    }
}
