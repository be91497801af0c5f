/*
 * Extends the base unit with combat behaviour: lazily found NavMesh components, target
 * acquisition, directly set health, a movement bound and ballistic math. Each tick, UpdateTick
 * searches for a target only while autonomy is on and the current target is missing or dead,
 * asking SpatialHashGridSystem for the closest BaseUnitMono within _visionRange. Health reads and
 * writes pass through to the vo's stats, so SetVo must run before any health call. The classes
 * below are small holders the unit creates for itself.
 */
using System.Collections.Generic;
using Runtime.Entity.Weapons;
using Runtime.Utility;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Entity.Units
{
    /// <summary>
    /// Base of the units that fight: target search, autonomy, combat movement settings and the
    /// radius modifiers the soldier, tank and helicopter read.
    /// </summary>
    public class CombatUnit : BaseUnitMono
    {
        [SerializeField] private NavMeshAgent _agent;
        [SerializeField] private NavMeshObstacle _navMeshObstacle;
        public TeamData teamData = new TeamData();
        public TeamUnitController teamUnitController = new TeamUnitController();
        public CombatStateMachine combatStateMachine = new CombatStateMachine();
        public AnimationCollection canOverrideAnimationCollection;
        public AnimationRigBuilder animationRigBuilder = new AnimationRigBuilder();
        public ReturnPoolDelay returnPoolDelay = new ReturnPoolDelay();
        public JoystickInput joystickInput = new JoystickInput();
        public UnitVisual unitVisual = new UnitVisual();
        [SerializeField] private WeaponList _weaponController;
        public SpriteRenderer icon;
        public Renderer rendererMono;
        public GameObject unitEntityGO;
        public Transform defaultWeaponMuzzle;
        public Transform turretTransform;
        public CapsuleCollider _normalCollider;
        public Collider mergedTriggerSphereCollider;
        public Poolable projectilePoolable, projectileMuzzlePoolable, projectileShellPoolable, projectileSmokePoolable;
        public Stat damage = new Stat();
        public UnitModifier visionRangeUnitModifier = new UnitModifier();
        public UnitModifier aimRadiusUnitModifier = new UnitModifier();
        public UnitModifier impactRadiusUnitModifier = new UnitModifier();
        public UnitModifier navMeshAgentSpeedModifier = new UnitModifier();
        public bool canAutonomouslyAct;
        public bool canOverrideMove = true;
        public bool canMove = true;
        public bool attributesAreSet;
        public bool isInCircleRadius;
        public bool IsEnemyForPlayer;
        public float maxSpeed = 10f;
        public float combatSightRadius = 10f;
        public float _visionRange = 10f;
        public Vector3 stopMovementOffest = Vector3.one;
        public Vector3 circleRadius = Vector3.one;
        protected bool _isPredictedToDie;
        protected bool _isMobile = true;
        protected float _moveOrderTime;

        /// <summary>
        /// Caches the NavMeshAgent on first access; Unity's boolean test treats a destroyed
        /// component as missing, so it is then looked up again.
        /// </summary>
        public NavMeshAgent agent => _agent ? _agent : _agent = GetComponent<NavMeshAgent>();
        public NavMeshObstacle navMeshObstacle => _navMeshObstacle ? _navMeshObstacle : _navMeshObstacle = GetComponent<NavMeshObstacle>();
        public NavMeshAgent navMeshAgent => agent;
        /// <summary>
        /// Null when there is no target or when the target object has been destroyed.
        /// </summary>
        public Transform currentTarget => currentTargetCombatUnit ? currentTargetCombatUnit.transform : null;
        public WeaponList weaponController => _weaponController ? _weaponController : _weaponController = GetComponentInChildren<WeaponList>();
        public int level => _unitVo.unitStatsVo.unitLevel;
        /// <summary>
        /// Builds a new Stat on every read, so writing to the result changes nothing on the unit.
        /// </summary>
        public Stat maxHealth => new Stat { value = maxHealthPoint };

        /// <summary>
        /// Both directions go straight to the vo's stats; setting does not update isDead or raise
        /// any callback.
        /// </summary>
        protected int _health
        {
            get => currentHealthPoints;
            set => _unitVo.unitStatsVo.SetHealth(value);
        }

        public void SetDestination(Vector3 point)
        {
            // Does nothing when no agent exists; the agent must be enabled and on a NavMesh for
            // the call to take effect.
            if (agent) agent.SetDestination(point);
        }

        /// <summary>
        /// Sets the health outright; a unit set above zero lives again and moves again.
        /// </summary>
        public void SetHealth(int health)
        {
            // Unlike TakeDamage, no death hook or OnDead runs here. Because the test is <= 0,
            // SetHealth(-5) also marks the unit dead.
            _health = health;
            isDead = health <= 0;
            if (agent) agent.enabled = !isDead;
            OnHealthChange?.Invoke(this);
        }

        public virtual void AllowAutonomousCombat(bool allowAutonomousCombat)
        {
            canAutonomouslyAct = allowAutonomousCombat;
        }

        /// <summary>
        /// Keeps the current target while it lives, otherwise takes the closest enemy in range.
        /// </summary>
        public virtual void UpdateTick()
        {
            // AllowAutonomousCombat(false) stops the search, so the current target stays as it is,
            // even after it dies.
            if (canAutonomouslyAct) FindTargetAutonomously();
        }

        public virtual void LateUpdateTick()
        {
        }

        public void FindTargetAutonomously()
        {
            // A living target is kept even when a closer one appears.
            if (!ShouldFindNewTarget()) return;
            // A failed search clears the target to null instead of keeping the old one.
            currentTargetCombatUnit = FindClosestTarget(out var closest) ? closest : null;
        }

        /// <summary>
        /// Unity's null test also counts a destroyed target as missing.
        /// </summary>
        protected virtual bool ShouldFindNewTarget() => !currentTargetCombatUnit || currentTargetCombatUnit.isDead;

        protected virtual bool FindClosestTarget(out BaseUnitMono closest) =>
            SpatialHashGridSystem.GetClosest(FindObjectsOfType<BaseUnitMono>(), this, transform.position, _visionRange, out closest);

        protected virtual void OnCachedTransformApplied()
        {
        }

        public void ClearAttributes() => attributesAreSet = false;

        public void _SetInternalStatsToUnknown() => _isPredictedToDie = false;

        public void SetAsUninjured() => teamData.isInjured = false;

        /// <summary>
        /// Keeps the unit inside its circle radius around the ordered point.
        /// </summary>
        public void TransformPositionBound()
        {
            // The offset is measured from the ordered move point, not from where the unit started.
            var offset = transform.position - combatStateMachine.moveToPoint;
            // Example: with moveToPoint at the origin and circleRadius (1,1,1), the limit is about
            // 1.73, so a unit at (3,0,0) is pulled back to about (1.73,0,0). A zero radius turns
            // the clamp off.
            if (offset.magnitude > circleRadius.magnitude && circleRadius.magnitude > 0)
                transform.position = combatStateMachine.moveToPoint + offset.normalized * circleRadius.magnitude;
        }

        /// <summary>
        /// Launch velocity that reaches target from start in a parabola taking time seconds.
        /// </summary>
        public Vector3 CalculateMotionParabolaVelocity(Vector3 start, Vector3 target, float time)
        {
            // This is s = v·t + ½·g·t² solved for v. Example: start (0,0,0), target (10,0,0), time
            // 2 and gravity (0,-9.81,0) give (5, 9.81, 0). time must be non-zero.
            return (target - start) / time - 0.5f * time * Physics.gravity;
        }

        public void StopMoveToAnywayAndTeleport(float delay)
        {
            // Drops the current path and sets canMove false; nothing in this class sets it back to
            // true.
            if (agent) agent.ResetPath();
            canMove = false;
        }
    }

    public enum UnitStateEnum
    {
        Idle,
        Combat,
        Move,
        Flee
    }

    public enum ShootingBehaviour
    {
        Auto,
        TapToShoot
    }

    [System.Serializable]
    public class TeamData
    {
        /// <summary>
        /// Idle and Auto are the zero values, so a new TeamData starts idle with automatic
        /// shooting.
        /// </summary>
        public UnitStateEnum unitState;
        public ShootingBehaviour shootingBehaviour;
        public bool isInjured;
        public int playerBuffId;
        public int teamUnitState;
    }

    public class TeamUnitController
    {
        public void OnOrderReceived() { }
    }

    public class CombatStateMachine
    {
        public Vector3 moveToPoint;
        public Vector3 lookAtTheDest;
        public bool usePathFinding;
    }

    public class AnimationCollection : ScriptableObject
    {
        public TeamWeaponVo TeamWeaponVo;
        public bool shouldPlayDeathAnimation;
    }

    [System.Serializable]
    public class TeamWeaponVo
    {
        public AnimationClip idleClip;
        public AnimationClip moveClip;
    }

    public static class Vos
    {
        /// <summary>
        /// One shared instance for the whole game, so edits to its WeaponVo are seen by every
        /// reader.
        /// </summary>
        public static readonly TeamMan teamMan = new TeamMan();

        public class TeamMan
        {
            public TeamWeaponVo WeaponVo = new TeamWeaponVo();
        }
    }

    public class AnimationRigBuilder
    {
        public void Initialize() { }
        public void Rebuild() { }
    }

    public class ReturnPoolDelay
    {
        /// <summary>
        /// Deactivates the object at once.
        /// </summary>
        public void ReturnToPoolDelayed(GameObject go) => go.SetActive(false);
    }

    public class JoystickInput
    {
        public Vector3 MovementDirection;
    }

    [System.Serializable]
    public class UnitVisual
    {
        public int NearCurrencyCount;
        public TextMeshPro credit;
        public GameObject dealItemVisualParent;
    }

    [System.Serializable]
    public class Stat
    {
        public int value;
    }

    [System.Serializable]
    public class UnitModifier
    {
        public float value;
        public List<BoxCollider> childColliders = new List<BoxCollider>();
        /// <summary>
        /// Starts as an empty array, so reads before UpdateValue see zero colliders.
        /// </summary>
        public Collider[] sphereCache = new Collider[0];

        /// <summary>
        /// Refreshes the cache of colliders inside the child colliders.
        /// </summary>
        public void UpdateValue()
        {
            // Each box is a collider's world bounds, which are axis aligned, hence the identity
            // rotation. A collider that overlaps two boxes is listed twice.
            var found = new List<Collider>();
            foreach (var childCollider in childColliders)
                found.AddRange(Physics.OverlapBox(childCollider.bounds.center, childCollider.bounds.extents, Quaternion.identity));
            sphereCache = found.ToArray();
        }
    }
}
