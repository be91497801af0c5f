/*
 * Flies pooled bullet holders in a straight line, or an optional arc, from a muzzle to a target
 * point over a time set by distance and speed. When that time ends, the shot applies damage and
 * its holder goes on a timed queue back to the pool. Shots arrive through SpawnProjectile, either
 * from the mediator's signal or straight from each unit registered by OnUnitAdded. Update moves
 * shots and calls HitProjectile. A coroutine started in Start drains the despawn queue. Spawn and
 * hit are reported through the two UnityAction fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
    public class ProjectileManagerView : MVCPoolView
    {
        public UnityAction<Vector3, WeaponType> OnProjectileSpawned;
        public UnityAction<Vector3, WeaponType> OnProjectileHit;

        /// <summary>
        /// Registered units serve two purposes: the SpawnProjectile handler is attached to each of
        /// them, and they are the candidates for point hits. Being a set, each unit is held and
        /// subscribed once.
        /// </summary>
        private HashSet<BaseEntityMono> units = new HashSet<BaseEntityMono>();
        private List<Projectile> projectileList = new List<Projectile>();
        /// <summary>
        /// Entries are appended with the current Time.time, so the list stays ordered oldest first.
        /// </summary>
        private List<ProjectileDestroy> projectileDestroyList = new List<ProjectileDestroy>();
        private RaycastHit[] _hitBuffer;

        public LayerMask projectileCastMask;

        [SerializeField] private ParticleSystem[] mauserParticles;
        [SerializeField] private ParticleSystem[] mauserHitParticles;
        [SerializeField] private CinemachineImpulseSource explosionShake;

        private Camera _mainCamera;
        private int _nextMauserParticleIndex;
        private int _nextMauserHitParticleIndex;

        protected override void Start()
        {
            base.Start();
            _mainCamera = Camera.main;
            // The coroutine loops forever and lives as long as this component runs coroutines.
            StartCoroutine(DestroyQueueRoutine());
        }

        /// <summary>
        /// Moves every shot from its muzzle toward its target over its flight time; arc shots rise
        /// and fall on the way. A shot whose time is up hits.
        /// </summary>
        private void Update()
        {
            // The loop walks backward so that RemoveAt(i) does not shift any entry that has not
            // been visited yet.
            for (var i = projectileList.Count - 1; i >= 0; i--)
            {
                var projectile = projectileList[i];
                // Example: with eta 2 s, a shot spawned 1 s ago has ratio 0.5, and after 2 s or
                // more ratio is clamped to 1.
                var ratio = Mathf.Clamp01((Time.time - projectile.spawnTime) / projectile.eta);
                // The start point is read from muzzleStart every frame, so the path follows that
                // object if it moves.
                var position = Vector3.Lerp(projectile.projectileSpawnArgsVo.muzzleStart.position, projectile.calculatedTarget, ratio);
                // The sine is 0 at both ends and 1 at mid-flight, so the peak height is eta × 2.
                // For eta 2, the shot rises 4 units above the straight line at ratio 0.5.
                if (projectile.useArc) position.y += Mathf.Sin(ratio * Mathf.PI) * projectile.eta * 2f;
                projectile.sourceObject.transform.position = position;
                if (ratio < 1) continue;
                // The shot is taken out of the flight list before the hit, so it is hit once; its
                // holder then moves to the despawn queue.
                projectileList.RemoveAt(i);
                HitProjectile(projectile);
            }
        }

        private IEnumerator DestroyQueueRoutine()
        {
            while (true)
            {
                // A holder goes back to the pool half a second after its hit, once its effect played.
                while (projectileDestroyList.Count > 0 && Time.time - projectileDestroyList[0].enqueueTime > 0.5f)
                {
                    // The Unity bool check skips a holder object that has already been destroyed,
                    // but its entry is still removed.
                    if (projectileDestroyList[0].sourceObject) _pool.Despawn(projectileDestroyList[0].sourceObject.gameObject);
                    projectileDestroyList.RemoveAt(0);
                }

                yield return null;
            }
        }

        public void RemoveAll()
        {
            // Units stay registered here; only the shots and queued holders are returned to the
            // pool.
            foreach (var projectile in projectileList) _pool.Despawn(projectile.sourceObject.gameObject);
            foreach (var projectile in projectileDestroyList) _pool.Despawn(projectile.sourceObject.gameObject);
            projectileList.Clear();
            projectileDestroyList.Clear();
        }

        /// <summary>
        /// A shot with a target damages it when the hit chance comes up; a shot at a point damages
        /// the units of other teams within one unit of it.
        /// </summary>
        private void HitProjectile(Projectile projectile)
        {
            var args = projectile.projectileSpawnArgsVo;
            // A target that has been destroyed tests false, so the shot falls back to the area
            // rule around calculatedTarget.
            var hitUnits = args.target
                ? new List<BaseEntityMono> { args.target }
                : units.Where(u => u && u.baseGameEntityVo.team != args.firedTeam && Vector3.Distance(u.transform.position, projectile.calculatedTarget) <= 1f).ToList();
            foreach (var unit in hitUnits)
                if (Random.value <= args.damageChance) unit.TakeDamage(args.damage);
            // AddProjectile leaves doNotPlayHitAnim at its default false, so shots it creates play
            // the hit particle.
            if (!projectile.doNotPlayHitAnim) projectile.sourceObject.PlayHitParticle();
            OnProjectileHit?.Invoke(projectile.calculatedTarget, projectile.weaponType);
            // The holder stays visible for the queue's half-second delay so the particle can
            // finish.
            projectileDestroyList.Add(new ProjectileDestroy { sourceObject = projectile.sourceObject, enqueueTime = Time.time });
        }

        private void SpawnNormalProjectile(ProjectileSpawnArgsVo spawnArgs)
        {
            // The target's position is captured once at spawn; the shot flies to that point even
            // if the target moves.
            AddProjectile(spawnArgs, spawnArgs.target ? spawnArgs.target.transform.position : spawnArgs.targetAsVector, false);
        }

        private void SpawnNormalArcProjectile(ProjectileSpawnArgsVo spawnArgs)
        {
            AddProjectile(spawnArgs, spawnArgs.target ? spawnArgs.target.transform.position : spawnArgs.targetAsVector, true);
        }

        /// <summary>
        /// Three pellets: the first flies at the target, the other two scatter around it without one.
        /// </summary>
        private void SpawnShotgunProjectile(ProjectileSpawnArgsVo args)
        {
            var target = args.target ? args.target.transform.position : args.targetAsVector;
            AddProjectile(args, target, false);
            // The same args object is passed on for the two scatter pellets, so they carry no
            // target and resolve as point hits.
            args.target = null;
            // Each offset is up to ±1 on x and z with no height change. For example, a target at
            // (5,0,5) can yield a pellet aim point at (5.6,0,4.3).
            for (var i = 0; i < 2; i++) AddProjectile(args, target + new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)), false);
        }

        private void AddProjectile(ProjectileSpawnArgsVo args, Vector3 target, bool useArc)
        {
            // The pool key is the enum name given by bulletPoolKey.ToString().
            var holder = _pool.Spawn(args.bulletPoolKey.ToString()).GetComponent<BulletHolder>();
            holder.transform.position = args.muzzleStart.position;
            projectileList.Add(new Projectile
            {
                sourceObject = holder, projectileSpawnArgsVo = args, calculatedTarget = target, spawnTime = Time.time,
                eta = Vector3.Distance(args.muzzleStart.position, target) / args.speed, useArc = useArc, weaponType = args.weaponType
            });
            OnProjectileSpawned?.Invoke(args.muzzleStart.position, args.weaponType);
        }

        public void SpawnProjectile(ProjectileSpawnArgsVo projectileSpawnArgs)
        {
            // The shotgun check comes first, so useArc has no effect for shotguns.
            if (projectileSpawnArgs.weaponType == WeaponType.SHOTGUN) SpawnShotgunProjectile(projectileSpawnArgs);
            else if (projectileSpawnArgs.useArc) SpawnNormalArcProjectile(projectileSpawnArgs);
            else SpawnNormalProjectile(projectileSpawnArgs);
        }

        /// <summary>
        /// The shots a unit fires come here straight from the unit.
        /// </summary>
        public void OnUnitAdded(UnitVo unitVo)
        {
            if (!unitVo.gameObjectRef) return;
            var unit = unitVo.gameObjectRef.GetComponent<BaseEntityMono>();
            // HashSet.Add returns false for a unit that is already present, which keeps the
            // handler from being attached twice.
            if (units.Add(unit)) unit.SpawnProjectile += SpawnProjectile;
        }

        public void OnUnitRemoved(UnitVo unitVo)
        {
            // Destroyed units are swept out along with the matching one. ToList copies the matches
            // first so the set can be changed inside the loop.
            foreach (var unit in units.Where(u => !u || u.baseGameEntityVo == unitVo).ToList())
            {
                units.Remove(unit);
                unit.SpawnProjectile -= SpawnProjectile;
            }
        }

        public void OnUnitsLoaded(List<UnitVo> unitVos)
        {
            // OnUnitAdded skips entries without a game object and ignores duplicates, so this can
            // be called again safely.
            foreach (var unitVo in unitVos) OnUnitAdded(unitVo);
        }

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
