/*
 * A combat tank whose driving is handled by a VehicleController and whose turret aim and fire
 * timing come from a TankMechanism. Each UpdateTick runs the base tick and, when acting on its
 * own, points navigation at the current target. It then advances the vehicle while it can interact
 * and fires at a living target whenever the mechanism allows. LateUpdate turns the turret toward
 * aimAt, else toward lookAtTheDest, or toward the combat target when the vehicle cannot interact.
 * On death the tank explodes and returns to the pool. Non-field enemies of the player also call
 * KillPointGiveFromPool with the stored credit value times their level.
 */
using System;
using DG.Tweening;
using Runtime.Constants;
using Runtime.Controller;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.AssetValueObjects;
using Runtime.Entity.Animations.Tank;
using Runtime.Entity.Controls;
using Runtime.Entity.Mounts;
using Runtime.Enums;
using Runtime.Manager;
using Runtime.Utility;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Runtime.Entity.Units
{
    public class TankUnit : CombatUnit
    {
        [SerializeField] private TankExplosion tankExplosion;
        [SerializeField] private VehicleController vehicleController;
        public float speed;
        [SerializeField] private TankMechanism tankMechanism;
        [SerializeField] private MeshRenderer[] highlightRenderers;
        public Material hitMaterial;
        public Material defaultMaterial;

        private bool _hasSetHitMaterials;
        private float _lastHitTime;

        public bool isArrivedToDestination { get => vehicleController.isArrivedToDestination; }
        public override bool canInteract => vehicleController.canInteract;

        /// <summary>
        /// LateUpdate steers toward this point only when path finding is off. The MoveTo methods
        /// here set the vehicle's navigationTarget instead of this.
        /// </summary>
        public Vector3 moveToPoint
        {
            get;
            set;
        }

        /// <summary>
        /// The point the turret turns to whenever aimAt is null.
        /// </summary>
        public Vector3 lookAtTheDest
        {
            get;
            set;
        }

        public bool usePathFinding
        {
            get => vehicleController.usePathFinding;
        }
        
        public Transform aimAt
        {
            get => tankMechanism.aimAt;
            set => tankMechanism.aimAt = value;
        }

        public bool isAimed => tankMechanism.isAimed;

        public bool canFire => tankMechanism.canFire;

        public Transform weaponMuzzle => tankMechanism.projectileMuzzle;

        /// <summary>
        /// Angle in degrees between the vehicle's direction of travel and the direction from
        /// aimDirectionSource to moveToPoint. It is 0 when driving straight at the point.
        /// </summary>
        private float tankBodyRotToDestAngle =>
            Vector3.Angle(vehicleController.velocity.normalized,
                (moveToPoint - vehicleController.aimDirectionSource.position).normalized);
        
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            // Only the attack cooldown from the unit's stats is passed to the mechanism, and the
            // base OnUnitVoSet is not called.
            tankMechanism.attackCoolDown = _unitVo.unitStatsVo.attackCoolDown;
        }
        
        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
        }

        private void OnEnable()
        {
        }

        public void MoveTo(Vector3 point, Vector3 lookAtUponFinish)
        {
            vehicleController.navigationTarget = point;
            // Clearing aimAt lets LateUpdate turn toward lookAtUponFinish instead.
            aimAt = null;
            lookAtTheDest = lookAtUponFinish;
        }

        protected override void OnUnitDied()
        {
            tankExplosion.Explode(300f, transform.position, 5f, 1f);
            ReturnToTheMemoryPool();
            // The reward appears 4 units above the tank and equals the saved credit value times
            // the level, so 10 at level 3 gives 30. Field units and tanks that are not enemies of
            // the player give nothing.
            if (unitType != (int) UnitType.Field && IsEnemyForPlayer)
                LevelManager.instance.KillPointGiveFromPool(this.transform.position + Vector3.up * 4,
                    PlayerPrefs.GetInt(StringConstants.PFS_CREDIT_DEAL_ITEM_KEY) *
                    level);
        }

        public override void TakeDamage(int amount)
        {
            base.TakeDamage(amount);
        }

        public void MoveTo(Vector3 point)
        {
            vehicleController.navigationTarget = point;
            aimAt = null;
            var dir = point - transform.position;
            // The look point is placed 2 units from the tank along the travel direction. A tank at
            // the origin sent to (10,0,0) looks at (2,0,0). A point equal to the current position
            // keeps the old look point.
            if (dir != Vector3.zero)
                lookAtTheDest = dir.normalized * 2 + transform.position;
        }

        public void Move(Vector3 direction)
        {
            // The direction is ignored, and only navigationTarget is set to zero.
            vehicleController.navigationTarget = Vector3.zero;
        }

        public void StopMoveTo(bool teleport = false)
        {
            // With teleport, StopMoveToAnywayAndTeleport gets a random enter wait from
            // WaypointsPath, and the tank then faces the path's approximate exit point. Without
            // it, the target is zeroed and the arrival flag is cleared.
            if (teleport)
            {
                var enterWaitForSeconds = WaypointsPath.GetRandomEnterWaitForSeconds();
                StopMoveToAnywayAndTeleport(enterWaitForSeconds);
                lookAtTheDest = WaypointsPath.GetApproximateExitPoint();
            }
            else
            {
                vehicleController.navigationTarget = Vector3.zero;
                vehicleController.isArrivedToDestination = false;
            }
        }

        protected virtual void MovementLoop()
        {
            if (canInteract)
                vehicleController.UpdateTick();
        }

        /// <summary>
        /// Each frame the tank drives on toward the point it was sent to, in a fight at its target, and fires at it.
        /// </summary>
        public override void UpdateTick()
        {
            base.UpdateTick();
            // The target is copied before MovementLoop, so the vehicle moves toward this frame's
            // target position.
            if (canAutonomouslyAct && currentTarget) vehicleController.navigationTarget = currentTarget.position;
            MovementLoop();
            CombatLoop();
        }
        
        protected virtual void FixedUpdate()
        {
            // Hides the renderer when this tank is the player's enemy and the player soldier is a
            // field unit that is not operating. In every other case the renderer is shown.
            if (!PlayerAgent.current.playerSoldier.IsOperating && IsEnemyForPlayer &&
                PlayerAgent.current.playerSoldier.isFieldUnit)
            {
                rendererMono.enabled = false;
            }
            else
            {
                rendererMono.enabled = true;
            }
        }
        public override void AllowAutonomousCombat(bool allowAutonomousCombat)
        {
            base.AllowAutonomousCombat(allowAutonomousCombat);

            // After the base setting, movement is allowed when the level has waypoints and
            // passingCountBehaviour is 1. Nothing here sets canMove back to false.
            if (!LevelManager.instance.waypoints.Length.Equals(0) && LevelManager.instance.levelData.passingCountBehaviour.Equals(1))
            {
                canMove = true;
            }
        }

        private void LateUpdate()
        {
            if (canInteract)
            {
                if(!usePathFinding)
                    vehicleController.SteerVehicle(moveToPoint);

                var tankRotationTarget = aimAt ? aimAt.position : lookAtTheDest;
                var tankRotationTargetDir = transform.position - tankRotationTarget;
                // The zero check skips a look rotation toward the tank's own position.
                if (tankRotationTargetDir != Vector3.zero)
                    tankMechanism.TargetLookRotation(tankRotationTarget - transform.position);
            }
            else if(currentTargetCombatUnit)
            {
                var tankRotationTargetDir = transform.position - currentTargetCombatUnit.transform.position;
                if (tankRotationTargetDir != Vector3.zero)
                    tankMechanism.TargetLookRotation(currentTargetCombatUnit.transform.position - transform.position);
            }
        }
        

        private void CombatLoop()
        {
            // Fires only at a target that exists and is not dead.
            if(currentTargetCombatUnit != null && !currentTargetCombatUnit.IsDead())
                FireProjectileToCurrentTarget();
        }

        private void FireProjectileToCurrentTarget()
        {
            // Firing is blocked while a LevelManager exists and reports the level as not ongoing.
            // Without a LevelManager, firing goes ahead.
            if(LevelManager.instance != null && !LevelManager.instance.LevelIsOnGoing())
                return;

            if (canFire)
            {
                if (projectilePoolable == null)
                {
                    Debug.LogError($"You should assign a valid projectile to {name} gameobject.");
                    return;
                }

                // lastFireTime is stamped before anything spawns. With path finding on, the aim
                // point is lowered by 0.65, so a target at y 1.0 is aimed at y 0.35.
                tankMechanism.lastFireTime = Time.time;
                Vector3 targetSpot;
                if (vehicleController.usePathFinding)
                {
                    targetSpot = currentTargetCombatUnit.transform.position;
                    targetSpot.y -= .65f;
                }
                else
                    targetSpot = currentTargetCombatUnit.transform.position;
                
                var newProjectile = PoolController.CreatePoolable(projectilePoolable,
                    tankMechanism.projectileMuzzle.position,
                    Quaternion.LookRotation(targetSpot - tankMechanism.projectileMuzzle.position));

                ((Projectile) newProjectile).Activate(damage.value,
                    false,
                    null);

                PoolController.CreatePoolable(projectileMuzzlePoolable,
                    tankMechanism.projectileMuzzle.position,
                    Quaternion.LookRotation(targetSpot - tankMechanism.projectileMuzzle.position));

                PoolController.CreatePoolable(projectileShellPoolable,
                    tankMechanism.projectileShellSpawner.position,
                    tankMechanism.projectileShellSpawner.rotation);

                // The smoke is parented to the muzzle, so it follows the turret after spawning.
                PoolController.CreatePoolable(projectileSmokePoolable,
                    tankMechanism.projectileMuzzle.position,
                    Quaternion.LookRotation(targetSpot - tankMechanism.projectileMuzzle.position),
                    tankMechanism.projectileMuzzle);
            }
        }

        private void AutoFind()
        {
            // Searches again when there is no target or the target is dead. Otherwise the whole
            // tank is turned to face the target.
            if (currentTargetCombatUnit == null || currentTargetCombatUnit.isDead) 
                FindTargetAutonomously();
            else
            {
                this.transform.LookAt(currentTargetCombatUnit.transform);
            }
        }

        public override void OnGetFromPool()
        {
            base.OnGetFromPool();
            // Clears the hit flag and puts defaultMaterial back on every highlight renderer, so a
            // reused tank starts with its default look.
            _hasSetHitMaterials = false;

            foreach (var rend in highlightRenderers)
            {
                rend.sharedMaterial = defaultMaterial;
            }
        }

        public override void OnReturnFromPool()
        {
            base.OnReturnFromPool();

            _hasSetHitMaterials = false;
        }
    }
}
