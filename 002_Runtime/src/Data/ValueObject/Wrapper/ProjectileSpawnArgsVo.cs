/*
 * Carries every value needed to spawn one projectile: the pool key, motion settings, muzzle pose,
 * target, damage, range, firing team and weapon type.
 */
using Runtime.Entity;
using Runtime.Entity.Units;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Data.ValueObject.Wrapper
{
    public struct ProjectileSpawnArgsVo 
    {
        public PoolKey       bulletPoolKey;
        public float         speed;
        public TransformVo   muzzleStart;
        public BaseEntityMono target;
        public Vector3       targetAsVector;
        public float         damageChance;
        public int           damage;
        public float         range;
        public int           firedTeam;
        public WeaponType    weaponType;

        public bool useArc;
        public bool randomizedMovement;

        /// <summary>
        /// Copies every setting from source and swaps in a new target, for example to send a second
        /// shot at another entity.
        /// </summary>
        public ProjectileSpawnArgsVo(ProjectileSpawnArgsVo source, BaseEntityMono overrideTarget)
        {
            bulletPoolKey = source.bulletPoolKey;
            speed = source.speed;
            muzzleStart =  source.muzzleStart;
            target = overrideTarget;
            // The position is read once, here, so targetAsVector doesn't follow the target
            // afterwards. A null overrideTarget throws.
            targetAsVector = target.transform.position;
            damageChance = source.damageChance;
            damage = source.damage;
            range = source.range;
            firedTeam = source.firedTeam;
            weaponType = source.weaponType;
            useArc = source.useArc;
            randomizedMovement = source.randomizedMovement;
        }
    }
}
