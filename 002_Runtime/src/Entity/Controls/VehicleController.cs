using Base.Utilities;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Controls
{
    [RequireComponent(typeof(UnitEntity))]
    public class VehicleController : MonoBehaviour
    {
        [OwnComponent]
        [SerializeField]
        private Rigidbody attachedRb;
        [OwnComponent]
        [SerializeField]
        private Collider attachedCollider;

        public Vector3 velocity { get; private set; }

        private Vector3 _prevPos;

        private Vector3 _lastDir;
        private float _lastSpeed;

        private bool _hasFixedLoopRunedOnce;
        private bool _hasGivenCommand;

        public bool detectCollisions
        {
            get => attachedRb.detectCollisions;
            set => attachedRb.detectCollisions = value;
        }

        public void Motion(Vector3 dir, float speedMult)
        {
            attachedRb.velocity = dir * speedMult;
        }

        private void FixedUpdate()
        {
            // The first physics step only arms the loop, so no velocity is computed before
            // _prevPos holds a real position.
            if (!_hasFixedLoopRunedOnce)
            {
                _hasFixedLoopRunedOnce = true;
                return;
            }

            // _hasGivenCommand is never set true in this class, so after the first step the body
            // stays kinematic.
            attachedRb.isKinematic = _hasGivenCommand == false;

            _lastDir.y = 0;
            // Velocity from displacement: moving 0.1 units in a 0.02 s step gives 5 units per
            // second.
            velocity = (transform.position - _prevPos) / Time.fixedDeltaTime;
            _prevPos = transform.position;
            _lastSpeed = velocity.magnitude;
            _lastDir = velocity.normalized;

            _hasGivenCommand = false;
        }

        private void LateUpdate()
        {
            // Eases the body's velocity toward zero at a rate of 5 per second, so it fades rather
            // than stopping at once.
            if (_hasGivenCommand == false)
                attachedRb.velocity = Vector3.Lerp(attachedRb.velocity, Vector3.zero, 5 * Time.deltaTime); 
        }

        private void OnCollisionEnter(Collision other)
        {
        }

        private void Update()
        {
            
        }
    }
}
