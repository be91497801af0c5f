/*
 * Small enums, data holders and components for plane mounts and the player's character. Most
 * classes are thin: a state change just stores the new value, the pooling helpers deactivate or
 * destroy their GameObject, and the player and main base register themselves in static fields
 * during Awake. Lists and UnityEvents are created by field initializers, so callers can add to
 * them without null checks. The command lists hold UnityEvents that run only when a caller invokes
 * them.
 */
using System;
using System.Collections.Generic;
using Runtime.Entity.Buildings;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Entity.Mounts
{
    /// <summary>
    /// OnGround is the zero value and the one a new MountStateManager starts in.
    /// </summary>
    public enum MountStateEnum
    {
        OnGround,
        Interpolating,
        TakingDown
    }

    public enum MountIDEnum
    {
        None,
        Plane
    }

    public enum MountTypeEnum
    {
        None,
        Plane,
        Ship
    }

    public enum SkinIDEnum
    {
        Default
    }

    public enum BuildingEnumID
    {
        None,
        AirportHQ
    }

    public enum PlayerAnimStateEnum
    {
        Idle,
        StopParachute
    }

    /// <summary>
    /// The state a mount is in, changed through ChangeState.
    /// </summary>
    public class MountStateManager
    {
        /// <summary>
        /// Every new manager starts OnGround, and ChangeState applies no transition rules: any
        /// state may follow any other, including itself.
        /// </summary>
        public MountStateEnum CurrentStateEnum { get; private set; } = MountStateEnum.OnGround;

        public void ChangeState(MountStateEnum state) => CurrentStateEnum = state;
    }

    public class MountPropertyVo
    {
        public int skinID;
        /// <summary>
        /// Defaults to Plane rather than None, so a freshly made vo already names a mount.
        /// </summary>
        public MountIDEnum mountEnumID = MountIDEnum.Plane;
    }

    /// <summary>
    /// Returns a pooled mount: Push puts its object away.
    /// </summary>
    public class MountPoolMono : MonoBehaviour
    {
        /// <summary>
        /// Deactivates rather than destroys, so the same object can be shown again later.
        /// </summary>
        public void Push() => gameObject.SetActive(false);
    }

    public class HolderChild
    {
        public UnityEvent OnDisableChild = new UnityEvent();
    }

    public class PoolableEntityMono : MonoBehaviour
    {
        /// <summary>
        /// Destroys the object outright after delay seconds; unlike MountPoolMono.Push, nothing is
        /// kept for reuse.
        /// </summary>
        public void DestroyPoolable(float delay) => Destroy(gameObject, delay);
    }

    public class RadarHolderPoolable
    {
        public PoolableEntityMono poolableEntityMono;
    }

    /// <summary>
    /// Turns a scene object's collision detection on and off.
    /// </summary>
    public class CollisionDetector : MonoBehaviour
    {
    }

    public struct PlayerMountData
    {
        /// <summary>
        /// A struct, so copying it copies the Transform reference, not the transform.
        /// </summary>
        public Transform playerTransform;
    }

    public class MountBehaviorMono : MonoBehaviour
    {
        public Transform mountPositionMono;
    }

    /// <summary>
    /// Steps a level runs when the plane selection starts and when a mount lands.
    /// </summary>
    public class PlaneMountSelectionLevelData
    {
        public List<CommandVo> startCommandVos = new List<CommandVo>();
        public List<CommandVo> mountOnGroundCommandVos = new List<CommandVo>();
    }

    public class CommandVo
    {
        /// <summary>
        /// Listeners added here run when executeCommand.Invoke() is called.
        /// </summary>
        public UnityEvent executeCommand = new UnityEvent();
    }

    public class PlayerLevelTransforms
    {
        public Transform playerExitPlaneTransform;
        public Transform playerExitPlaneSkyTransform;
    }

    /// <summary>
    /// The level's scene object holding the lobby camera and the transform moving with the player.
    /// </summary>
    public class LevelManagementSceneMono : MonoBehaviour
    {
        public Transform lobbyCameraTransform;
        public Transform lobbyMoveWithPlayerTransform;
    }

    /// <summary>
    /// The player's character with the parts the plane return drives.
    /// </summary>
    public class PlayerMono : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it holds the last PlayerMono to wake; this class never clears it.
        /// </summary>
        public static PlayerMono playerMono;
        /// <summary>
        /// These helper objects are built by field initializers, so they already exist when Awake
        /// runs.
        /// </summary>
        public HeadMeshBoneMono headMeshBoneMono = new HeadMeshBoneMono();
        public Transform characterModelMono;
        public PlayerAnimatorMono animatorMono = new PlayerAnimatorMono();
        public PlayerAnimatorEndStateMono playerAnimatorEndStateMono = new PlayerAnimatorEndStateMono();
        public InterpolationMono interpolationMono = new InterpolationMono();
        public Behaviour playerWeaponHandlerMono, playerDecisionMakerMono, playerPrimaryWeaponSwitcherMono;
        public bool isParachuteActive;

        private void Awake() => playerMono = this;

        /// <summary>
        /// Only stores the flag; nothing in this class shows or hides a parachute.
        /// </summary>
        public void ActivatePlayerParachute(bool isActive) => isParachuteActive = isActive;
    }

    public class MainPlayerBaseMono : MonoBehaviour
    {
        /// <summary>
        /// Same pattern as playerMono: the last instance to wake wins and this class never clears
        /// it.
        /// </summary>
        public static MainPlayerBaseMono _instance;

        private void Awake() => _instance = this;
    }

    public class HeadMeshBoneMono
    {
        public Transform headBone;
    }

    public class PlayerAnimatorMono
    {
        public bool IsAiming;
        public PlayerAnimStateEnum state;

        /// <summary>
        /// Records the requested state; no Animator is driven from this class.
        /// </summary>
        public void SetPlayerAnim(PlayerAnimStateEnum animState) => state = animState;
    }

    public class PlayerAnimatorEndStateMono
    {
        public bool rightWeaponActive, leftWeaponActive;

        public void ActivateRightWeapon() => rightWeaponActive = true;
        public void ActivateLeftWeapon() => leftWeaponActive = true;
    }

    public class InterpolationMono
    {
        /// <summary>
        /// Starts as an empty array, so code that loops over it before RenewTracking sees zero
        /// elements.
        /// </summary>
        public Transform[] trackedTransforms = Array.Empty<Transform>();

        /// <summary>
        /// Keeps the caller's array itself, so later edits to that array change what is tracked.
        /// </summary>
        public void RenewTracking(Transform[] previousTransformArray) => trackedTransforms = previousTransformArray;
    }
}
