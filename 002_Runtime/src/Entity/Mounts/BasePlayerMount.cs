/*
 * Gives a player mount a driver seat and weapons. Each frame with a driver, Update asks the target
 * manager for a target point. With combat on, it raises NewTarget or NoTarget only when the target
 * state changes, then aims and fires every weapon. AttachDriver seats a soldier under ridePoint
 * with its colliders off. DetachCurrentDriver turns them back on and drops the soldier beside the
 * mount.
 */
using Runtime.Data.ValueObject;
using Runtime.Entity.Units;
using Runtime.Entity.Weapons;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    public abstract class BasePlayerMount : BaseMount
    {
        [SerializeField] protected Transform ridePoint;
        public BaseWeapon[] mountWeapons;

        /// <summary>
        /// Holds the previous frame's target state, so NewTarget and NoTarget fire once per change
        /// instead of every frame.
        /// </summary>
        protected bool hasAlreadyDetectATarget { get; private set; }
        public bool doCombat;
        protected PlayerSoldier currentDriver;
        public override bool hasDriver => currentDriver != null;
        public override PlayerSoldier riderSoldier { get => currentDriver; set => currentDriver = value; }

        protected abstract void AimAt(Vector3 point);
        protected abstract void NoTarget();
        protected abstract void NewTarget();
        protected abstract void OnFired();

        protected virtual void Update()
        {
            if (currentDriver == null)
            {
                return;
            }

            // The query runs whenever a driver is seated, but its result is only acted on while
            // doCombat is set.
            var hasTarget = ManagerProvider.Instance.TargetManager.TryToTarget(gameObject, 30, out var point);
            if (doCombat)
            {
                if (hasTarget)
                {
                    if (!hasAlreadyDetectATarget)
                    {
                        NewTarget();
                        hasAlreadyDetectATarget = true;
                    }
                }
                else if (hasAlreadyDetectATarget)
                {
                    NoTarget();
                    hasAlreadyDetectATarget = false;
                }
            }

            if (doCombat && hasTarget)
            {
                AimAt(point);
                // OnFired runs once per weapon on each frame a target is held, so three weapons
                // give three calls a frame.
                foreach (var weapon in mountWeapons)
                {
                    weapon.UpdateWeaponState(this, BaseWeapon.WeaponState.Fire);
                    OnFired();
                }
            }
        }

        public override void AttachDriver(PlayerSoldier playerSoldier)
        {
            // A second driver is ignored while the seat is taken; detach first to swap riders.
            if (currentDriver != null)
            {
                return;
            }

            currentDriver = playerSoldier;
            playerSoldier.transform.position = ridePoint.position;
            playerSoldier.transform.rotation = ridePoint.rotation;
            // Every collider under the soldier is disabled, so the seated rider takes no physics
            // contacts until DetachCurrentDriver turns them back on.
            Collider[] colliders = playerSoldier.GetComponentsInChildren<Collider>();
            foreach (var driverCollider in colliders)
            {
                driverCollider.enabled = false;
            }

            var playerSoldierTransform = playerSoldier.transform;
            playerSoldierTransform.SetParent(ridePoint);
            // After parenting, local scale, position and rotation are reset, so the rider sits
            // exactly on ridePoint at unit scale whatever the parent's transform.
            playerSoldierTransform.localScale = Vector3.one;
            playerSoldierTransform.localPosition = Vector3.zero;
            playerSoldierTransform.localRotation = Quaternion.identity;
        }

        public override void DetachCurrentDriver()
        {
            if (currentDriver == null)
            {
                return;
            }

            var colliders = currentDriver.GetComponentsInChildren<Collider>();
            foreach (var driverCollider in colliders)
            {
                driverCollider.enabled = true;
            }

            var position = transform.position;
            var rightAxis = transform.right;
            var playerSoldierTransform = currentDriver.transform;
            // Clearing the parent keeps the soldier's world transform, and then only the position
            // is moved.
            playerSoldierTransform.parent = null;
            // The drop point is 25 units along the mount's right axis and 10 up. Example: a mount
            // at the origin facing +Z puts the rider at (25, 10, 0).
            playerSoldierTransform.position = position + rightAxis * 25f + new Vector3(0, 10, 0);
            currentDriver = null;
        }
    }
}
