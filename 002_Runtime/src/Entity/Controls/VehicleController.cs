/*
 * Steers a vehicle across the horizontal plane toward navigationTarget by setting rigidbody
 * velocity. It uses a command flag, kinematic switching and velocity decay. UpdateTick calls
 * SteerVehicle, which faces the target and calls Motion at speed until within stopDistance.
 * FixedUpdate turns the body kinematic on steps without a command, measures velocity and clears
 * the flag. LateUpdate eases the velocity toward zero when no command is pending.
 */
using GarnoDor.Attributes;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Controls
{
    [RequireComponent(typeof(BaseUnitMono))]
    public class VehicleController : MonoBehaviour
    {
        [OwnComponent]
        [SerializeField]
        private Rigidbody attachedRb;
        [OwnComponent]
        [SerializeField]
        private Collider attachedCollider;

        public Vector3 velocity { get; private set; }
        public Vector3 navigationTarget;
        public Transform aimDirectionSource;
        public bool isArrivedToDestination;
        public bool usePathFinding;
        public bool canInteract = true;
        public float speed = 5f;
        public float stopDistance = 1f;

        private Vector3 _prevPos;

        private Vector3 _lastDir;
        private float _lastSpeed;

        private bool _hasFixedLoopRunOnce;
        private bool _hasGivenCommand;

        public bool detectCollisions
        {
            get => attachedRb.detectCollisions;
            set => attachedRb.detectCollisions = value;
        }

        public void Motion(Vector3 dir, float speedMult)
        {
            attachedRb.velocity = dir * speedMult;
            _hasGivenCommand = true;
        }

        private void FixedUpdate()
        {
            // The first physics step only sets this flag: it neither changes isKinematic nor
            // measures velocity.
            if (!_hasFixedLoopRunOnce)
            {
                _hasFixedLoopRunOnce = true;
                return;
            }

            // The body is kinematic only on steps without a Motion command.
            attachedRb.isKinematic = _hasGivenCommand == false;

            _lastDir.y = 0;
            velocity = (transform.position - _prevPos) / Time.fixedDeltaTime;
            _prevPos = transform.position;
            _lastSpeed = velocity.magnitude;
            _lastDir = velocity.normalized;

            // Cleared so a command lasts one physics step; steering must call Motion again to keep
            // the body non-kinematic.
            _hasGivenCommand = false;
        }

        private void LateUpdate()
        {
            // At 60 fps, about 8% of the remaining velocity is removed each frame.
            if (_hasGivenCommand == false)
                attachedRb.velocity = Vector3.Lerp(attachedRb.velocity, Vector3.zero, 5 * Time.deltaTime); 
        }

        private void OnCollisionEnter(Collision other)
        {
        }

        private void Update()
        {
            
        }

        /// <summary>
        /// Drives toward navigationTarget until within stopDistance; a zero target stands still.
        /// </summary>
        public void UpdateTick()
        {
            // A zero vector means "no target", so the world origin itself can never be driven to.
            if (navigationTarget == Vector3.zero) return;
            SteerVehicle(navigationTarget);
        }

        public void SteerVehicle(Vector3 target)
        {
            var offset = target - transform.position;
            // Dropping y keeps turning and arrival on the horizontal plane. Example: a target at
            // (3,10,4) seen from the origin gives (3,0,4), magnitude 5, which is more than the
            // default 1, so the vehicle turns and moves at 5 units per second.
            offset.y = 0;
            isArrivedToDestination = offset.magnitude <= stopDistance;
            if (isArrivedToDestination) return;
            // With a non-negative stopDistance, offset is non-zero here, because arrival returned
            // above.
            transform.rotation = Quaternion.LookRotation(offset);
            Motion(offset.normalized, speed);
        }

        /// <summary>
        /// True while the player soldier rides this vehicle.
        /// </summary>
        public bool IsPlayer() => GetComponentInChildren<PlayerSoldier>() != null;
    }
}
