/*
 * Drives a foot soldier: movement through a UnitController, combat firing, animation, and
 * level-dependent visuals. SetVo builds the controller from movement settings. OnUnitVoUpdated
 * then refreshes the buff effect, the weapon animation clips, the generated meshes and the speed
 * for the current level and unit state. Each frame, UpdateTick advances the controller and combat,
 * and LateUpdateTick handles the hit-flash reset and target icons. The _hasGivenMoveOrder flag
 * carries a move order from MoveTo or Move into the next ticks and is cleared at the end of
 * LateUpdateTick. Death, revival and pool reuse reset or tear down this state.
 */
namespace Runtime.Entity.Units
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using Data.UnityObject;
    using Data.ValueObject;
    using Animations;
    using Controls;
    using Data.ValueObject.Wrapper;
    using EventBusses.Signals;
    using Extensions;
    using UnityEngine;
    using Utility;
    using UnityEngine.AI;
    using UnityEngine.Serialization;
    using Random = UnityEngine.Random;

    public class FootSoldier : CombatUnit
    {
        [SerializeField] private int[] unitMeshMapPerLevel;
        [SerializeField] private FootSoldierMeshMap footSoldierMeshMap;
        [SerializeField] private UnitAnimation unitAnimation;
        [SerializeField] private GameObject buffEffect;
        [SerializeField] protected UnitController unitController;
        public bool lookAtMovementDir;
        /// <summary>
        /// Indexed by level - 1, clamped to the array. With 3 entries, level 5 uses index 2 and
        /// level 0 uses index 0.
        /// </summary>
        public float[] speedPerLevel;
        [SerializeField] protected Renderer[] highlightedRenderers;
        [SerializeField] private MeshFilter[] boneMeshes;
        [SerializeField] protected Material[] defaultMaterials;
        [SerializeField] protected Material[] hitMaterials;
        private Tween _doVirtual;
        public Transform aimAt;
        public bool useHighlightEffectOnDamage;
        private float _lastHitTime;
        private bool _hasSetHitEffects;
        private bool _isLastWayPointPriority;
        [SerializeField] private Transform injuredIcon;
        protected float lastAimRotationTime;
        private bool _hasGivenMoveOrder;
        public bool applyAnimationOverriderForWeapon = true;
        public bool isArrivedToDestination => unitController.isArrivedToDestination;
        public override bool canInteract => unitController.canInteract;
        public float speed => unitController.speed;

        /// <summary>
        /// Level 1 maps to index 0, and levels past the array end use its last entry. SetUnitMeshes
        /// also uses this index to choose the mesh map.
        /// </summary>
        protected int clampedDefaultMatIndex => Mathf.Clamp(level - 1, 0, defaultMaterials.Length - 1);
        protected int clampedHitMatIndex => Mathf.Clamp(level - 1, 0, hitMaterials.Length - 1);
        public Vector3 moveToPoint { get => unitController.moveToPoint; set => unitController.moveToPoint = value; }
        public Vector3 lookAtTheDest { get => unitController.lookAtTheDest; set => unitController.lookAtTheDest = value; }
        /// <summary>
        /// Counts as aimed whenever no aim target is set, so CombatLoop can fire without waiting on
        /// the controller.
        /// </summary>
        public bool isAimed => !aimAt || unitController.isAimed;
        public bool canFire => unitController.canFire;
        public Transform weaponMuzzle => defaultWeaponMuzzle;
        /// <summary>
        /// Collects both mesh and skinned renderers, including inactive ones, and keeps only those
        /// not tagged to be ignored for color switching.
        /// </summary>
        private void AutoFindRenderers()
        {
            var meshRenderers = new List<Renderer>(transform.GetComponentsInChildren<MeshRenderer>(true));
            meshRenderers.AddRange(transform.GetComponentsInChildren<SkinnedMeshRenderer>(true));
            highlightedRenderers = meshRenderers.FindAll(childRenderer => !childRenderer.gameObject.CompareTag(Tags.COMPONENT_IGNORE_COLOR_SWITCH)).ToArray();
        }
        /// <summary>
        /// Each call builds a new UnitController. Looking at targets is enabled unless the team is
        /// in the Move state. The controller calls unitAnimation.UpdateAnimation when it updates
        /// position and rotation.
        /// </summary>
        public override void SetVo(BaseGameEntityVo baseGameEntityVo)
        {
            base.SetVo(baseGameEntityVo);
            var footSoldierMoveInfoVo = new FootSoldierMoveInfoVo();
            footSoldierMoveInfoVo.areaMask = NavMesh.GetAreaFromName("Walkable");
            footSoldierMoveInfoVo.agentRadius = 0.8f;
            footSoldierMoveInfoVo.navMeshAgent = agent;
            footSoldierMoveInfoVo.onUpdatePositionAndRotation = unitAnimation.UpdateAnimation;
            footSoldierMoveInfoVo.doLook = teamData.unitState != UnitStateEnum.Move;
            footSoldierMoveInfoVo.lookAtMovementDirOnMoving = lookAtMovementDir;
            unitController = new UnitController(footSoldierMoveInfoVo);
            base.canAutonomouslyAct = true;
            unitAnimation.UpdateAnimatorWithTeamData();
        }
        /// <summary>
        /// The mesh rebuild comes before the level and speed updates, and all of them read the
        /// current level and team state.
        /// </summary>
        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
            UpdateBuff();
            OverrideWeaponAnimation();
            SetUnitMeshes();
            UpdateUnitWithLevel();
            UpdateSpeedLevel();
        }
        public void UpdateInjuredVisuals()
        {
            if (injuredIcon)
            {
                injuredIcon.gameObject.SetActive(teamData.isInjured);
            }
        }
        private void OverrideWeaponAnimation()
        {
            if (!applyAnimationOverriderForWeapon)
            {
                return;
            }
            // A weapon override from canOverrideAnimationCollection takes precedence over the team
            // manager's weapon.
            var teamWeaponVo = canOverrideAnimationCollection ? canOverrideAnimationCollection.TeamWeaponVo : Vos.teamMan.WeaponVo;
            var animatorOverrideController = unitAnimation.animatorOverrideController;
            // GetOverrides fills the list with original-to-override pairs. Only pairs whose
            // original clip is named Idle or Move get new override clips. All pairs are written
            // back in one ApplyOverrides call.
            var clips = new List<KeyValuePair<AnimationClip, AnimationClip>>(animatorOverrideController.overridesCount);
            animatorOverrideController.GetOverrides(clips);
            for (int i = 0; i < clips.Count; i++)
            {
                var clip = clips[i];
                switch (clip.Key.name)
                {
                    case "Idle":
                        clips[i] = new KeyValuePair<AnimationClip, AnimationClip>(clip.Key, teamWeaponVo.idleClip);
                        break;
                    case "Move":
                        clips[i] = new KeyValuePair<AnimationClip, AnimationClip>(clip.Key, teamWeaponVo.moveClip);
                        break;
                }
            }
            animatorOverrideController.ApplyOverrides(clips);
        }
        private void UpdateBuff()
        {
            if (!buffEffect)
            {
                return;
            }
            // The buff effect shows whenever playerBuffId is positive. The next check skips
            // SetActive when the state already matches.
            var shouldSetActive = teamData.playerBuffId > 0;
            if (buffEffect.activeInHierarchy == shouldSetActive)
            {
                return;
            }
            buffEffect.SetActive(shouldSetActive);
        }
        protected virtual void UpdateUnitWithLevel()
        {
        }
        /// <summary>
        /// Rebuilds the visible meshes from the map for the current level. Idle, Combat, and Move
        /// or Flee pick different mesh sets. Any other state logs an error and returns before
        /// existing children or renderers are touched.
        /// </summary>
        private void SetUnitMeshes()
        {
            var meshMap = footSoldierMeshMap.meshMaps[clampedDefaultMatIndex];
            MeshData meshData;
            switch (teamData.unitState)
            {
                case UnitStateEnum.Idle:
                    meshData = meshMap.idleMesh;
                    break;
                case UnitStateEnum.Combat:
                    meshData = meshMap.attackMesh;
                    break;
                case UnitStateEnum.Move:
                case UnitStateEnum.Flee:
                    meshData = meshMap.moveMesh;
                    break;
                default:
                    Debug.LogError("FootSoldier didn't implement this state: " + teamData.unitState);
                    return;
            }
            highlightedRenderers = new Renderer[meshData.meshCount];
            // Existing children are destroyed before new ones are added, so each rebuild replaces
            // rather than adds meshes.
            transform.DestroyChildNow();
            for (int i = 0; i < meshData.meshCount; i++)
            {
                Mesh mesh = meshData.meshes[i];
                var meshTr = new GameObject("mesh " + i).transform;
                var meshFilter = meshTr.gameObject.AddComponent<MeshFilter>();
                meshFilter.mesh = mesh;
                // The rotation is set while unparented, and SetParent with false keeps local
                // values, so this -90 degree x rotation becomes the mesh's local rotation under
                // the soldier.
                meshTr.localRotation = Quaternion.Euler(-90, 0, 0);
                var meshRenderer = meshTr.gameObject.AddComponent<MeshRenderer>();
                meshRenderer.material = footSoldierMeshMap.GetRandomMaterial();
                meshTr.SetParent(transform, false);
                meshTr.localPosition = Vector3.zero;
                meshTr.localScale = new Vector3(1, 1, 1);
                // Runs inside the loop, so after the last mesh it holds every MeshFilter under the
                // soldier.
                boneMeshes = GetComponentsInChildren<MeshFilter>();
                highlightedRenderers[i] = meshRenderer;
            }
        }
        /// <summary>
        /// Notifies the team controller and stores a random value in [0, 1) as lastAimRotationTime.
        /// Setting _hasGivenMoveOrder lets the next UpdateTick update speed and animation, and lets
        /// LateUpdateTick request a target icon.
        /// </summary>
        public void MoveTo(Vector3 point, Vector3 lookAtUponFinish, bool isPriority = false)
        {
            _isLastWayPointPriority = isPriority;
            teamUnitController.OnOrderReceived();
            lastAimRotationTime = Random.value;
            unitController.MoveTo(point, lookAtUponFinish);
            _hasGivenMoveOrder = true;
        }
        public void MoveTo(Vector3 point)
        {
            _isLastWayPointPriority = false;
            teamUnitController.OnOrderReceived();
            lastAimRotationTime = Random.value;
            unitController.MoveTo(point);
            _hasGivenMoveOrder = true;
        }
        /// <summary>
        /// Unlike the MoveTo overloads, this does not call teamUnitController.OnOrderReceived.
        /// </summary>
        public void Move(Vector3 direction)
        {
            _isLastWayPointPriority = false;
            lastAimRotationTime = Random.value;
            unitController.Move(direction);
            _hasGivenMoveOrder = true;
        }
        public override void UpdateTick()
        {
            base.UpdateTick();
            unitController.UpdateTick(isAlive);
            // A living soldier fights on every tick; speed and animation only run on ticks after a
            // move order, and LateUpdateTick clears the flag every frame.
            if (isAlive) CombatLoop();
            if (_hasGivenMoveOrder)
            {
                UpdateSpeedLevel();
                AnimatorParametersLoop();
            }
        }
        public override void LateUpdateTick()
        {
            // Restores default materials once more than 0.75 s have passed since the last hit, as
            // long as neither flag is set. A hit at t = 10 is cleared on the first late tick after
            // t = 10.75.
            if (!(_hasSetHitEffects || _isPredictedToDie) && Time.time - _lastHitTime > 0.75f)
            {
                SetHitEffects(false);
            }
            // Unity's equality check reports a destroyed object as null, so the rest of the method
            // is skipped once this soldier has been destroyed.
            if (this == null)
            {
                return;
            }
            unitController.LateUpdateTick(isAlive);
            // A target icon is requested only when a look-at point is set and a move order came in
            // this frame.
            if (!lookAtTheDest.Equals(Vector3.zero))
            {
                if (_hasGivenMoveOrder)
                {
                    GameSignals.ON_TARGET_ICON_REQUESTED(lookAtTheDest, icon.sprite, teamData.teamUnitState);
                }
            }
            _hasGivenMoveOrder = false;
        }
        protected virtual void UpdateSpeedLevel()
        {
            unitController.SetSpeed(speedPerLevel[Mathf.Clamp(level - 1, 0, speedPerLevel.Length - 1)]);
            // The agent's speed is copied from the controller after SetSpeed, so the two stay
            // equal.
            agent.speed = unitController.speed;
        }
        public void StopMoveTo(bool teleport = false)
        {
            unitController.StopMoveTo(teleport);
        }
        protected virtual void MovementLoop()
        {
        }
        public override void AllowAutonomousCombat(bool allowAutonomousCombat)
        {
            // Returns early when the value would not change, so the base logic runs only on an
            // actual switch.
            if (canAutonomouslyAct == allowAutonomousCombat)
            {
                return;
            }
            base.AllowAutonomousCombat(allowAutonomousCombat);
        }
        protected override void OnUnitDied()
        {
            // Movement stops with teleport before the death animation or the 0.2 s delayed
            // destroy. The controller and base class are notified afterwards.
            StopMoveTo(true);
            if (canOverrideAnimationCollection && canOverrideAnimationCollection.shouldPlayDeathAnimation)
            {
                PlayDieAnimation();
            }
            else
            {
                Destroy(gameObject, 0.2f);
            }
            unitController.OnTeamUnitDied();
            base.OnUnitDied();
        }
        protected override void OnDamageTaken(int amount)
        {
            base.OnDamageTaken(amount);
            // Hit flashes are throttled to one per 0.1 s. Hits at 1.00 s and 1.05 s flash once.
            // _lastHitTime also times the 0.75 s reset in LateUpdateTick.
            if (useHighlightEffectOnDamage && Time.time - _lastHitTime > 0.1f)
            {
                _lastHitTime = Time.time;
                SetHitEffects(true);
            }
        }
        public void PlayShootAnimation()
        {
            unitAnimation.PlayFire(false);
        }
        public void PlayInjuredAnimation()
        {
            unitAnimation.PlayInjured();
        }
        public virtual void PlayDieAnimation()
        {
            unitAnimation.PlayDead();
        }
        public void PlayIdleAnimation()
        {
            unitAnimation.PlayIdle();
        }
        public void PlayHorseMount()
        {
        }
        protected virtual void AnimatorParametersLoop()
        {
            unitAnimation.UpdateAnimation();
        }
        private void CombatLoop()
        {
            // An aim target is set only when a hit-effect or predicted-death flag is set.
            // Otherwise aimAt is cleared and isAimed stays true.
            if (_hasSetHitEffects || _isPredictedToDie)
            {
                aimAt = currentTarget;
            }
            else
            {
                aimAt = null;
            }
            // The early returns stop firing in three cases: tap-to-shoot mode without a target,
            // autonomous action turned off, or no target.
            if (teamData.shootingBehaviour == ShootingBehaviour.TapToShoot && !currentTarget)
            {
                return;
            }
            if (!canAutonomouslyAct)
            {
                return;
            }
            if (!currentTarget)
            {
                return;
            }
            // fire projectile
            if (canFire && isAimed)
            {
                var dif = _cachedTransform.position - currentTarget.position;
                // Fires only when the target is within _visionRange of the soldier's body,
                // measured in full 3D distance.
                if (dif.magnitude <= _visionRange)
                {
                    FireProjectileToCurrentTarget();
                }
            }
        }
        protected void FireProjectileToCurrentTarget()
        {
            var muzzlePosition = weaponMuzzle.position;
            // The direction runs from the soldier's body, not the muzzle, to the target.
            // targetAsVector extends it from the muzzle by shootRange, so a range of 10 gives a
            // point 10 units out from the muzzle.
            var dir = (currentTarget.position - _cachedTransform.position).normalized;
            var weaponVo = weaponController.currentSelectedWeapon.weaponVo;
            // Nothing is spawned when SpawnProjectile has no subscriber.
            SpawnProjectile?.Invoke(new ProjectileSpawnArgsVo { bulletPoolKey = weaponVo.bulletKey, speed = weaponVo.projectileSpeed, muzzleStart = new TransformVo(weaponMuzzle), target = currentTargetCombatUnit, targetAsVector = muzzlePosition + dir * weaponVo.shootRange, damageChance = weaponVo.damageChance, damage = weaponVo.damage, range = weaponVo.shootRange, firedTeam = _unitVo.team, weaponType = weaponVo.weaponType });
        }
        protected override void OnCachedTransformApplied()
        {
            base.OnCachedTransformApplied();
            ResetSelf();
        }
        private void AutoFind()
        {
            if (!unitAnimation) unitAnimation = GetComponentInChildren<UnitAnimation>(true);
        }
        public void SetPhysicsEnabled(bool isEnabled)
        {
            // Includes colliders on inactive children as well as active ones.
            foreach (var physicsCollider in GetComponentsInChildren<Collider>(true)) physicsCollider.enabled = isEnabled;
        }
        /// <summary>
        /// Swaps the highlighted renderers to the hit or the default material of this level.
        /// </summary>
        private void SetHitEffects(bool isHit)
        {
            // Each renderer's sharedMaterial is replaced directly, with no per-renderer material
            // instance created.
            foreach (var highlightedRenderer in highlightedRenderers)
                highlightedRenderer.sharedMaterial = isHit ? hitMaterials[clampedHitMatIndex] : defaultMaterials[clampedDefaultMatIndex];
        }
        /// <summary>
        /// Does nothing unless the agent exists and is on the NavMesh. When attributes are flagged
        /// as set, it randomizes animation speed between 0.8 and 1.5, reapplies the level and speed
        /// updates, then clears the attributes and the flag. It always stops movement and clears
        /// the look-at point and move-order flag.
        /// </summary>
        public void ResetSelf()
        {
            if (agent && agent.isOnNavMesh)
            {
                if (attributesAreSet)
                {
                    unitAnimation.animationSpeedMultiplier = Random.Range(0.8f, 1.5f);
                    UpdateUnitWithLevel();
                    UpdateSpeedLevel();
                    attributesAreSet = false;
                    ClearAttributes();
                    _SetInternalStatsToUnknown();
                }
                StopMoveTo();
                lookAtTheDest = Vector3.zero;
                _hasGivenMoveOrder = false;
            }
        }
        /// <summary>
        /// Calls the base AllowAutonomousCombat directly, so the override's no-change check does
        /// not block it. It also clears the injured flag and hides the injured icon.
        /// </summary>
        public virtual void Revive()
        {
            enabled = true;
            teamData.isInjured = false;
            UpdateInjuredVisuals();
            base.AllowAutonomousCombat(true);
            canOverrideMove = true;
            SetAsUninjured();
        }
        public override void OnGetFromPool()
        {
            base.OnGetFromPool();
            // Pooled soldiers are reset when taken out of the pool, so movement and attribute
            // state from a previous use is cleared.
            ResetSelf();
        }
        public override void OnReturnFromPool()
        {
            base.OnReturnFromPool();
        }
        private void AutoFindBoneMesh()
        {
            boneMeshes = GetComponentsInChildren<MeshFilter>();
        }
    }
}
