/*
 * Flamethrower weapon whose flame particles restart at most once per fireDelay seconds, even when
 * shots come faster.
 */
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class FlameThrowerWeapon : BaseWeapon
    {
        [SerializeField]
        private ParticleSystem flameParticle;
        
        private float _lastParticleTime;
        
        public override void DoFireEffect()
        {
            base.DoFireEffect();
            // For example, fireDelay 1 with fireRate 4 accepts a shot every 0.25 s but restarts
            // the flames once a second.
            if(Time.time >= _lastParticleTime + weaponVo.fireDelay)
            {
                flameParticle.Stop();
                flameParticle.Play();
                _lastParticleTime = Time.time;
            }
        }
    }
}
