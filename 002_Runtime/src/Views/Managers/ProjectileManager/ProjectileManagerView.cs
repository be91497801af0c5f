using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Entity;
using Runtime.Entity.Animations;
using Runtime.Enums;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace Runtime.Views.Managers.ProjectileManager
{
    /// <summary>
    /// Pooled view that holds every live shot and the units shots can reach.
    /// </summary>
    public class ProjectileManagerView : MVCPoolView
    {
        public UnityAction<Vector3, WeaponType> OnProjectileSpawned;
        public UnityAction<Vector3, WeaponType> OnProjectileHit;

        /// <summary>
        /// A set, so the same unit added twice is held once.
        /// </summary>
        private HashSet<BaseEntityMono> units = new HashSet<BaseEntityMono>();
        private List<Projectile> projectileList = new List<Projectile>();
        /// <summary>
        /// Shots wait here with their enqueue time before their holder is let go, instead of being
        /// destroyed in the frame they hit.
        /// </summary>
        private List<ProjectileDestroy> projectileDestroyList = new List<ProjectileDestroy>();
        /// <summary>
        /// Reused buffer for raycast hits, so casts do not allocate a new array each time.
        /// </summary>
        private RaycastHit[] _hitBuffer;

        public LayerMask projectileCastMask;

        /// <summary>
        /// Muzzle effects are taken in turn through the next-index field, so a new shot can reuse
        /// one effect while another still plays.
        /// </summary>
        [SerializeField] private ParticleSystem[] mauserParticles;
        [SerializeField] private ParticleSystem[] mauserHitParticles;
        [SerializeField] private CinemachineImpulseSource explosionShake;

        private Camera _mainCamera;
        private int _nextMauserParticleIndex;
        private int _nextMauserHitParticleIndex;

        protected override void Start()
        {
        }

        private void Update()
        {
        }

        private IEnumerator DestroyQueueRoutine()
        {
            yield return null;
        }

        public void RemoveAll()
        {
        }

        private void HitProjectile(Projectile projectile)
        {
        }

        private void SpawnNormalProjectile(ProjectileSpawnArgsVo spawnArgs)
        {
        }

        private void SpawnNormalArcProjectile(ProjectileSpawnArgsVo spawnArgs)
        {
        }

        private void SpawnShotgunProjectile(ProjectileSpawnArgsVo args)
        {
        }

        public void SpawnProjectile(ProjectileSpawnArgsVo arg0)
        {
        }

        public void OnUnitAdded(UnitVo obj)
        {
        }

        public void OnUnitRemoved(UnitVo obj)
        {
        }

        public void OnUnitsLoaded(List<UnitVo> obj)
        {
        }

        /// <summary>
        /// A struct, so changing a stored copy does not change the list entry until it is written
        /// back.
        /// </summary>
        [System.Serializable]
        private struct Projectile
        {
            public BulletHolder sourceObject;
            public int _tempParticleIndex;
            public int _tempParticleHitIndex;

            public bool doNotPlayHitAnim;
            public ProjectileSpawnArgsVo projectileSpawnArgsVo;
            public Vector3 calculatedTarget;
            public float spawnTime;
            /// <summary>
            /// Expected flight time, counted from spawnTime.
            /// </summary>
            public float eta;
            public bool isHit;
            public bool useArc;
            public WeaponType weaponType;
        }

        private struct ProjectileDestroy
        {
            public BulletHolder sourceObject;
            public float enqueueTime;
        }
    }
}
