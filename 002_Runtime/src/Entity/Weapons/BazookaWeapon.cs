/*
 * Bazooka weapon that plays its fire particle system on every shot that BaseWeapon accepts.
 */
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class BazookaWeapon : BaseWeapon
    {
        [SerializeField]
        private ParticleSystem fireParticle;

        public override void DoFireEffect()
        {
            base.DoFireEffect();
            fireParticle.Play();
        }
    }
}
