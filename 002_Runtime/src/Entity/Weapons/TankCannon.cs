/*
 * Tank cannon weapon that plays its muzzle particle system each time BaseWeapon accepts a shot and
 * adds nothing else to firing.
 */
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class TankCannon : BaseWeapon
    {
        [SerializeField]
        private ParticleSystem tankMuzzleParticle;
        
        [SerializeField]
        private Transform animMuzzle;
        [SerializeField]
        private Transform animRoot;
        
        public override void DoFireEffect()
        {
            base.DoFireEffect();
            tankMuzzleParticle.Play();
        }
    }
}
