/*
 * Projectile spawn requests take a full ProjectileSpawnArgsVo, while the spawn and hit
 * notifications carry only a world position and a WeaponType.
 */
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Runtime.Signals
{
    public class ProjectileSignals
    {
        public readonly Signal<ProjectileSpawnArgsVo> SpawnProjectile = new Signal<ProjectileSpawnArgsVo>();
        public readonly Signal<Vector3, WeaponType> OnProjectileSpawned = new Signal<Vector3, WeaponType>();
        public readonly Signal<Vector3, WeaponType> OnProjectileHit = new Signal<Vector3, WeaponType>();

    }
}
