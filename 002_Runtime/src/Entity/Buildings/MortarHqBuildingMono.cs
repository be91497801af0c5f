/*
 * Holds a mortar building's value object and the tuning values read by its attack code: delay
 * between shots, blast range, damage and projectile speed, along with the muzzle point.
 * PlayFireAnimation only plays the fire particle.
 */
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker;
using Runtime.Enums;
using Runtime.Manager;
using Shapes;
using SignalSystem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Runtime.Entity.Buildings
{
    public class MortarHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] public HqBuildingVo _hqBuildingVo;
        
        /// <summary>
        /// Unlike the other buildings, the setter stores the value as the base type with no cast.
        /// </summary>
        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }

        [SerializeField] private ParticleSystem fireParticle;
        [SerializeField] public Transform       muzzle;
        public                  float attackDelay        = 3;
        public                  float damageRange        = 4f;
        public                  int   damage             = 100;
        public                  float projectileSpeed    = 100;
        
        public void PlayFireAnimation()
        {
            fireParticle.Play();
        }
    }
}
