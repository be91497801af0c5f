/*
 * A player-side foot soldier that moves from joystick input, can ride a mount, and takes its
 * vision, attack and impact radii from a SoldierInitialData asset chosen by its level. UpdateTick
 * either passes the joystick to the current mount or sets the NavMesh agent velocity itself. It
 * also hides or restores the currency renderers around forceDisableInteraction.
 * UpdateUnitWithLevel picks the impact radius by mount type and stores the collider radius that
 * Revive later restores, halved while mounted. Revive and OnGetFromPool share one rule for which
 * visualRoots are shown. Target search uses spatial-hash lookups over sphere caches whenever level
 * data exists.
 */
using System.Linq;
using Runtime.Constants;
using Runtime.Controller;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.AssetValueObjects;
using Runtime.Entity.Animations;
using Runtime.Entity.Mounts;
using Runtime.Enums;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Entity.Units
{
    public class PlayerSoldier : FootSoldier
    {
        /// <summary>
        /// Animator parameter hashes are computed once per type rather than hashed by string on
        /// each call.
        /// </summary>
        private static readonly int IsAiming = Animator.StringToHash(StringConstants.ANIMATOR_IS_AIMING_KEY);
        private static readonly int IsWalking = Animator.StringToHash(StringConstants.ANIMATOR_IS_WALKING_KEY);
        private static readonly int HorseMount = Animator.StringToHash(StringConstants.HORSE_MOUNT_KEY);
        private static readonly int Idle = Animator.StringToHash(StringConstants.ANIMATOR_IDLE);
        private static readonly int Die = Animator.StringToHash(StringConstants.ANIMATOR_DEAD);
        private static readonly int Shoot = Animator.StringToHash(StringConstants.SHOOT);
        
        [SerializeField] protected Animator animator;
        [SerializeField] private IKControl ikControl;
        private static readonly int VelocityX = Animator.StringToHash(StringConstants.ANIMATOR_VELOCITY_X_KEY);
        private static readonly int VelocityY = Animator.StringToHash(StringConstants.ANIMATOR_VELOCITY_Y_KEY);
        private Vector3 _currentLocalMovement;
        [SerializeField] protected GameObject[] visualRoots;
        [SerializeField] private ParticleSystem resurrectParticle;
        [SerializeField] private ParticleSystem rankUpgradeParticle;
        [SerializeField] private MeshRenderer[] playerCurrencyVisuals;
        public override bool canInteract
        {
            get
            {
                // Interaction is off when it is forced off, when the soldier is not mobile, or
                // once shields have started. Otherwise the base rule decides.
                if (forceDisableInteraction ||!_isMobile || ShieldController.DidShieldsStarted) return false;

                return base.canInteract;
            }
        }

        /// <summary>
        /// Set from outside this class. UpdateTick clears it on the first tick where unitVisual
        /// reports no nearby currency. While it stays set, the currency renderers are hidden,
        /// provided their states have been saved.
        /// </summary>
        public bool forceDisableInteraction;
        public BaseMount currentMount;
        public float[] playerBoostRadius;
        
        public float playerBonusHitChancePercentageMultiplier;

        public GameObject playerControls;
        public PlayerEvents events = new PlayerEvents();
        public HealthController healthController = new HealthController();
        public ActionState actionState;

        /// <summary>
        /// Enabled flags of playerCurrencyVisuals, saved once by the first live UpdateTick that
        /// runs with interaction not forced off. These flags are written back when
        /// forceDisableInteraction clears. While this is null, both hiding and restoring are
        /// skipped.
        /// </summary>
        private bool[] _originalCurrencyRendererStatus;
        private bool _lastAttachMountIsPlane;
        /// <summary>
        /// Zero until the first UpdateUnitWithLevel stores the collider's radius. Revive writes it
        /// back, so UpdateUnitWithLevel has to run before Revive for this to hold a real radius.
        /// </summary>
        private float _defaultPlayerCapsuleColliderRadius;

        private void Start()
        {
            animationRigBuilder.Initialize();
        }

        public void PlayRankUpgradeParticle()
        {
            rankUpgradeParticle.Play();
        }

        public void OnMountAttached()
        {
            // The animator stays off while a mount is attached, and OnMountDetached turns it back
            // on.
            animator.enabled = false;
        }

        public void OnMountDetached()
        {
            animator.enabled = true;
        }

        /// <summary>
        /// Puts the animator under the given root, or back under the soldier.
        /// </summary>
        public void SetAnimator(Transform animatorRoot = null)
        {
            // Passing false keeps the animator's local position, rotation and scale, which then
            // apply relative to the new parent.
            animator.transform.SetParent(animatorRoot ? animatorRoot : transform, false);
        }

        public void Warp(Vector3 position)
        {
            agent.Warp(position);
        }

        public override void OnUnitVoUpdated()
        {
            // A living soldier that is not a field unit and has unitType 0 is moved to unitType 1
            // before the base update sees it.
            if (!_unitVo.isFieldUnit && !IsDead())
            {
                if (unitType == 0)
                    unitType = 1;
            }
            base.OnUnitVoUpdated();
        }

        /// <summary>
        /// Left empty, so the base OnUnitVoSet does not run for this class.
        /// </summary>
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }

        protected override void UpdateUnitWithLevel()
        {
            // Saves the collider radius the first time, before a revive while mounted halves it, so
            // Revive can restore it.
            if (_defaultPlayerCapsuleColliderRadius <= 0) _defaultPlayerCapsuleColliderRadius = _normalCollider.radius;
            // The asset path is the folder plus the level number, so level 3 loads
            // SoldierInitialData/3. visionRadiuses needs at least as many entries as there are
            // child colliders, since each box becomes a cube with that edge length.
            var soldierInitialData = Resources.Load<SoldierInitialData>("SoldierInitialData/" + level);
            for (var index = 0; index < visionRangeUnitModifier.childColliders.Count; index++)
            {
                var boxCollider = visionRangeUnitModifier.childColliders[index];
                boxCollider.size = Vector3.one * soldierInitialData.Value.visionRadiuses[index];
            }

            visionRangeUnitModifier.UpdateValue();
            
            // Only the first attack radius is used. An empty array leaves the aim radius as it
            // was.
            if (soldierInitialData.Value.attackRadiuses.Length != 0)
            {
                aimRadiusUnitModifier.value = soldierInitialData.Value.attackRadiuses[0];
                aimRadiusUnitModifier.UpdateValue();
            }

            // When this flag is set, a FirsePlanet target has armedAt reset to 0, and the flag is
            // cleared so this happens once.
            if (_lastAttachMountIsPlane)
            {
                if (currentTargetCombatUnit != null && currentTargetCombatUnit is FirsePlanet)
                {
                    ((FirsePlanet) currentTargetCombatUnit).armedAt = 0;
                }
                _lastAttachMountIsPlane = false;
            }
            
            if (currentMount)
            {
                // While mounted, the last weapon preset index in the asset is applied. If there
                // are no indices, the weapon is left alone.
                if (soldierInitialData.Value.weaponPresetIndices.Length != 0)
                {
                    weaponController.PlayerChangeWeaponPreset(soldierInitialData.Value.weaponPresetIndices
                        .Last());     
                }
            }

            // impactRadiuses is indexed by mount type: 0 on foot, 1 plane, 2 jeep, 3 tank and 4
            // horse. Any other mount type keeps the previous value. The array needs five entries
            // to cover the horse case.
            if (currentMount == null)
                impactRadiusUnitModifier.value = soldierInitialData.Value.impactRadiuses[0];
            else if (currentMount is PlaneMount)
                impactRadiusUnitModifier.value = soldierInitialData.Value.impactRadiuses[1];
            else if (currentMount is JeepMount)
                impactRadiusUnitModifier.value = soldierInitialData.Value.impactRadiuses[2];
            else if (currentMount is Tank)
                impactRadiusUnitModifier.value = soldierInitialData.Value.impactRadiuses[3];
            else if (currentMount is Mounts.HorseMount)
                impactRadiusUnitModifier.value= soldierInitialData.Value.impactRadiuses[4];
            
            animationRigBuilder.Rebuild();
            impactRadiusUnitModifier.UpdateValue();
        }

        public override void UpdateTick()
        {
            if (!IsDead())
            {
                // When mounted, the mount gets the joystick direction and the soldier's own agent
                // velocity is zeroed. On foot, the direction with y removed, times the speed
                // modifier, becomes the agent velocity. For example, (0.5,0.2,0.5) at speed 4
                // gives (2,0,2).
                var localMovementDirection = joystickInput.MovementDirection;
                // A riding soldier steers its mount and stays in the seat.
                if (currentMount)
                {
                    currentMount.Move(localMovementDirection);
                    localMovementDirection = Vector3.zero;
                }

                if (localMovementDirection.magnitude > 0)
                {
                    _currentLocalMovement = localMovementDirection;
                    _currentLocalMovement.y = 0f;
                    agent.velocity = _currentLocalMovement * (navMeshAgentSpeedModifier.value);
                }
                else
                {
                    agent.velocity = Vector3.zero;
                    _currentLocalMovement = Vector3.zero;
                }

                // While interaction is forced off, the currency renderers stay hidden until
                // NearCurrencyCount reaches zero. At that point the flag clears and the saved
                // enabled states are put back.
                if (forceDisableInteraction)
                {
                    if (unitVisual.NearCurrencyCount <= 0)
                    {
                        forceDisableInteraction = false;

                        if (_originalCurrencyRendererStatus != null)
                        {
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                playerCurrencyVisual.enabled = _originalCurrencyRendererStatus[index];
                            }
                        }
                    }
                    else
                    {
                        if (_originalCurrencyRendererStatus != null)
                        {
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                playerCurrencyVisual.enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    // With interaction not forced off, the renderers' enabled states are saved
                    // once, whatever the currency count. Later changes to those renderers are not
                    // saved again.
                    if (unitVisual.NearCurrencyCount <= 0)
                    {
                        forceDisableInteraction = false;
                        if (_originalCurrencyRendererStatus == null)
                        {
                            _originalCurrencyRendererStatus = new bool[playerCurrencyVisuals.Length];
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                _originalCurrencyRendererStatus[index] = playerCurrencyVisual.enabled;
                            }
                        }
                    }
                    else
                    {
                        if (_originalCurrencyRendererStatus == null)
                        {
                            _originalCurrencyRendererStatus = new bool[playerCurrencyVisuals.Length];
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                _originalCurrencyRendererStatus[index] = playerCurrencyVisual.enabled;
                            }
                        }
                    }
                }
            }
            else
            {
                // A dead soldier neither moves nor saves renderer states. It still hides or
                // restores the currency renderers under the same rule as a living one.
                if (forceDisableInteraction)
                {
                    if (unitVisual.NearCurrencyCount <= 0)
                    {
                        forceDisableInteraction = false;

                        if (_originalCurrencyRendererStatus != null)
                        {
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                playerCurrencyVisual.enabled = _originalCurrencyRendererStatus[index];
                            }
                        }
                    }
                    else
                    {
                        if (_originalCurrencyRendererStatus != null)
                        {
                            for (var index = 0; index < playerCurrencyVisuals.Length; index++)
                            {
                                var playerCurrencyVisual = playerCurrencyVisuals[index];
                                playerCurrencyVisual.enabled = false;
                            }
                        }
                    }
                }
            }
        }

        public override void TakeDamage(int amount)
        {
            // Damage to a soldier who is already dead is ignored. Only the hit that kills returns
            // every weapon of the current PlayerAgent to the pool.
            if (IsDead()) return;
            base.TakeDamage(amount);

            if (IsDead())
                PlayerAgent.current.weaponController.ReturnWeaponToTheMemoryPoolAll();
        }

        public override void Revive()
        {
            // Field units first reload their level values in PlayerHealthDamageController.
            if (unitType == (int) UnitType.Field)
                PlayerHealthDamageController.instance.SetValuesByLevel(level, true);

            isDead = false;
            // The collider radius is reset to the stored default and halved when mounted. For
            // example, 0.5 becomes 0.25 on a mount.
            _normalCollider.radius = _defaultPlayerCapsuleColliderRadius;

            if (currentMount)
                _normalCollider.radius /= 2f;

            _health = maxHealth.value;
            unitVisual.credit.text = StringConstants.EMPTY_TEXT;
            unitVisual.dealItemVisualParent.SetActive(false);
            unitVisual.dealItemVisualParent.transform.localScale = Vector3.one;
            navMeshObstacle.enabled = true;
            navMeshAgent.enabled = true;
            animationRigBuilder.Rebuild();

            // Matches OnGetFromPool. With noCorpseMode 1, only root 0 is active. Otherwise every
            // root except the last is active, so three roots give active, active, inactive. A
            // single root with noCorpseMode off shows nothing.
            var visIndex = visualRoots.Length - 1;
            for (var index = 0; index < visualRoots.Length; index++)
            {
                var rootObject = visualRoots[index];

                if (LevelManager.instance.levelData.noCorpseMode == 1)
                {
                    rootObject.SetActive(index == 0);
                    continue;
                }

                rootObject.SetActive(index != visIndex);
            }
        }

        protected override bool FindClosestTarget(out BaseUnitMono closest)
        {
            // Without level data, the base search is used. Otherwise, enemyDangerousMode 1
            // searches the vision sphere cache and any other mode searches the impact sphere
            // cache.
            return LevelManager.instance.levelData == null
                ? base.FindClosestTarget(out closest)
                : SpatialHashGridSystem.GetClosestFromArray(LevelManager.instance.levelData.enemyDangerousMode == 1
                    ? visionRangeUnitModifier.sphereCache
                    : impactRadiusUnitModifier.sphereCache, this, out closest);
        }

        protected override bool ShouldFindNewTarget()
        {
            var shouldFindNewTarget = false;
            // A target that is no longer inside the merged trigger sphere forces a new search, in
            // addition to the base class's reasons.
            if(currentTargetCombatUnit)
                shouldFindNewTarget = !currentTargetCombatUnit
                    .HasEntered(mergedTriggerSphereCollider, this);

            return shouldFindNewTarget || base.ShouldFindNewTarget();
        }

        public override void PlayDieAnimation()
        {
            // Clears the mount's link to its rider before the death animation plays. currentMount
            // itself is left set.
            if (currentMount)
            {
                currentMount.riderSoldier = null;
            }
            animator.Play(Die);
        }

        public override void OnGetFromPool()
        {
            base.OnGetFromPool();

            // Same visibility rule as Revive, applied after the base pool setup.
            var visIndex = visualRoots.Length - 1;
            for (var index = 0; index < visualRoots.Length; index++)
            {
                var rootObject = visualRoots[index];

                if (LevelManager.instance.levelData.noCorpseMode == 1)
                {
                    rootObject.SetActive(index == 0);
                    continue;
                }

                rootObject.SetActive(index != visIndex);
            }
        }

        public override void OnReturnFromPool()
        {
            base.OnReturnFromPool();

            // Every visual root is hidden when the soldier goes back to the pool.
            foreach (var visualRoot in visualRoots)
            {
                visualRoot.SetActive(false);
            }
        }

        protected override void AnimatorParametersLoop()
        {
            // IsAiming is true exactly while there is a target. The horse flag is true only when
            // riding a HorseMount.
            animator.SetBool(IsAiming, currentTargetCombatUnit != null);
            var velocity = agent.velocity;
            // X is measured against the soldier's own right, and Y against his own forward.
            var xVelocity = Vector3.Dot(velocity, transform.right);
            var yVelocity = Vector3.Dot(velocity, transform.forward);
            // For a soldier whose right is +X and forward is +Z, a velocity of (3,0,4) gives X 3
            // and Y 4.
            animator.SetFloat(VelocityX, xVelocity);
            animator.SetFloat(VelocityY, yVelocity);
            if (currentMount)
                animator.SetBool(HorseMount, currentMount is Mounts.HorseMount);
            else
                animator.SetBool(HorseMount, false);
            weaponController.UpdateWeaponRotation(currentTargetCombatUnit);
        }

        public class PlayerEvents
        {
            /// <summary>
            /// Holds only the most recent event, because each FireEvent overwrites the previous
            /// one.
            /// </summary>
            public object lastEvent;

            public void FireEvent(object playerEvent) => lastEvent = playerEvent;
        }

        public class HealthController
        {
            public bool canTakeDamage = true;
        }

        public static class PlayerInputEvent
        {
            public class CancelAllInputs
            {
            }
        }

        public static class InputEvents
        {
            public class AnimationStated
            {
                public readonly ActionState actionState;

                public AnimationStated(ActionState actionState) => this.actionState = actionState;
            }
        }
    }
}
