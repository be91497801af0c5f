/*
 * Serializable per-weapon settings: pooled projectile key, damage, timing and ranges. As a class,
 * every holder of one instance sees the same values; fireRate starts at 1 when constructed.
 */
using System;
using Runtime.Enums;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class WeaponVo
    {
        public WeaponType weaponType;
        public PoolKey bulletKey;
        public float damageChance;
        public float fireDelay;
        /// <summary>
        /// Shots per cooldown, also the fire animation's speed.
        /// </summary>
        public float fireRate = 1f;
        public int damage;
        public float projectileSpeed;
        public float damageRange;
        public float shootRange;
        public float randRangOffsetMin;
        public float randRangOffsetMax;
    }
}
