/*
 * Shotgun weapon that plays its particle system each time BaseWeapon accepts a shot.
 */
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class ShotgunWeapon : BaseWeapon
    {
        [SerializeField]
        private ParticleSystem shotgunParticle;
        
        public override void DoFireEffect()
        {
            base.DoFireEffect();
            shotgunParticle.Play();
        }
    }
}
