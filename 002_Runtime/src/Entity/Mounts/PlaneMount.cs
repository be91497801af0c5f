using Runtime.Entity.Animations.Vehicles;
using Runtime.Entity.Controls;
using Runtime.Entity.Units;
using Runtime.Entity.Weapons;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    /// <summary>
    /// Plane the player can ride. Attaching hides the rider's controls and moves the camera to the
    /// plane; detaching returns both.
    /// </summary>
    public class PlaneMount : BaseMount
    {
        [SerializeField] private Transform ridePoint;

        [SerializeField] private Transform driverRootPos;
        [SerializeField] private DestroyedVehicle pfDestroyed;

        [SerializeField] public PlaneController planeController;
        [SerializeField] private BaseWeapon baseWeapon;

        public int bombCount;
        /// <summary>
        /// Planes the player carries to this one.
        /// </summary>
        public Runtime.Entity.Stack.CollectableStack AttachedPlayerCollectableStack = new Runtime.Entity.Stack.CollectableStack();
        /// <summary>
        /// Parts the plane's return to base drives: its camera, states, properties, pool and the
        /// interaction and radar visuals it hides.
        /// </summary>
        public Component CameraSmoothFollowMono;
        public Component playerChoiceInteractionMono;
        public MountPoolMono MountPoolMono;
        public readonly MountStateManager MountStateManager = new MountStateManager();
        public MountStateManager StateManager => MountStateManager;
        public readonly MountPropertyVo MountPropertyVo = new MountPropertyVo();
        public readonly HolderChild EndChoiceInteractionCanvasVisualHolderChild = new HolderChild();
        public readonly HolderChild CenterMeshRendererHolderChild = new HolderChild();
        public readonly RadarHolderPoolable radarHolderPoolable = new RadarHolderPoolable();

        public float speed;
        public float detectRadius;

        protected PlayerSoldier currentDriver;

        public bool allowControl;

        [SerializeField] private Transform hitPointIndicator;

        public override bool hasDriver => currentDriver != null;
        public override PlayerSoldier riderSoldier { get => currentDriver; set => currentDriver = value; }

        protected override void OnUnitDied()
        {
            base.OnUnitDied();

            // The wreck copies the plane's position and rotation. Detaching last means the driver
            // is still set when OnMountDetached runs; a plane without a rider has none to let off.
            var planeInstance = pfDestroyed.Spawn(transform.position);
            planeInstance.transform.rotation = transform.rotation;
            hitPointIndicator.gameObject.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = false;
            if (hasDriver) DetachCurrentDriver();
        }

        public override void Move(Vector3 direction)
        {
            // The plane flies along the joystick's direction at its own speed.
            planeController.Motion(direction, speed);
        }

        /// <summary>
        /// A ridden plane flies on its body and drops a bomb on the nearest enemy within detectRadius, one per
        /// bomb weapon's cooldown, until its bombs are spent.
        /// </summary>
        private void Update()
        {
            if (!hasDriver) return;
            GetComponent<Rigidbody>().isKinematic = false;
            if (bombCount <= 0 || !baseWeapon.canFire || !ManagerProvider.Instance.TargetManager.TryToTarget(gameObject, detectRadius, out _)) return;
            baseWeapon.UpdateWeaponState(this, BaseWeapon.WeaponState.Fire);
            bombCount--;
        }

        public override void AttachDriver(PlayerSoldier playerSoldier)
        {
            playerSoldier.OnMountAttached();
            // OnMountAttached runs before currentDriver is set, so it still sees the previous
            // state.
            currentDriver = playerSoldier;
            UiManager.instance.InGamePanel.playerAttacksButtonController.AddAttackBut(this);
            playerSoldier.playerControls.SetActive(false);
            playerSoldier.events.FireEvent(new PlayerSoldier.PlayerInputEvent.CancelAllInputs());
            CameraManager.instance.ChangeTarget(ridePoint, ridePoint);
            playerSoldier.SetAnimator(driverRootPos);
            // Parenting makes the rider move with the plane until it is detached.
            playerSoldier.transform.SetParent(transform);
        }

        public override void DetachCurrentDriver()
        {
            // currentDriver must not be null here. Every later line dereferences it before it is
            // cleared.
            currentDriver.OnMountDetached();

            currentDriver.healthController.canTakeDamage = true;
            UiManager.instance.InGamePanel.playerAttacksButtonController.RemoveAttackBut(this);
            currentDriver.playerControls.SetActive(true);
            // The warp is applied first, then the parent is changed to the grandparent and the
            // local pose is zeroed. The last write decides where the rider ends up.
            currentDriver.Warp(EntryPoints.zero.position);
            currentDriver.transform.parent = transform.parent?.parent;

            currentDriver.SetAnimator();
            currentDriver.transform.localRotation = Quaternion.identity;
            currentDriver.transform.localPosition = Vector3.zero;
            CameraManager.instance.ChangeTarget(currentDriver.transform, currentDriver.transform);
            // Resends the rider's current action state so its animator resumes after SetAnimator
            // resets it.
            currentDriver.events.FireEvent(new PlayerSoldier.InputEvents.AnimationStated(currentDriver.actionState));
            currentDriver = null;
            hitPointIndicator.gameObject.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = true;
        }

        public override void OnGetFromPool()
        {
            planeController.SetControlRootIn();
        }

        public override void OnReturnFromPool()
        {
        }
    }
}
