/*
 * Mauser weapon that plays its muzzle particle system each time BaseWeapon accepts a shot.
 */
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class MauserWeapon : BaseWeapon
    {
        [SerializeField]
        private ParticleSystem muzzleParticle;
        
        public override void DoFireEffect()
        {
            base.DoFireEffect();
            muzzleParticle.Play();
        }
    }
}
