/*
 * Moves a helicopter body by setting its rigidbody velocity whenever Motion is called, measures
 * its real velocity from position changes on each physics step, and each frame tilts and spins the
 * visual transforms. Motion raises a command flag. FixedUpdate makes the body kinematic on steps
 * that had no command and then clears the flag. LateUpdate eases the velocity toward zero unless
 * Motion has been called since the last physics step.
 */
using GarnoDor.Attributes;
using UnityEngine;

namespace Runtime.Entity.Controls
{
    public class HelicopterController : MonoBehaviour
    {
        [SerializeField] private Transform propellerRoot;
        [SerializeField] private Transform helicopterRoot;


        [OwnComponent][SerializeField] private Rigidbody attachedRb;
        [OwnComponent] [SerializeField] private Collider attachedCollider;

        public Vector3 velocity { get; private set; }
        public Vector3 tilt;
        public float SpeedRotate;
        public float TailSpeedRotate;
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
            // The first physics step only records the start position, so the first measured
            // velocity is never taken from the default zero position.
            if (!_hasFixedLoopRunOnce)
            {
                _hasFixedLoopRunOnce = true;
                _prevPos = transform.position;
                return;
            }

            // The body is kinematic only on steps without a Motion command.
            attachedRb.isKinematic = _hasGivenCommand == false;

            _lastDir.y = 0;
            // Example: moving 0.1 units in a 0.02 s step gives 5 units per second.
            velocity = (transform.position - _prevPos) / Time.fixedDeltaTime;
            _prevPos = transform.position;
            _lastSpeed = velocity.magnitude;
            _lastDir = velocity.normalized;

            // Cleared here, so the next step and LateUpdate treat the body as idle unless Motion
            // is called again.
            _hasGivenCommand = false;
        }

        private void LateUpdate()
        {
            // At 60 fps the factor is 5/60, about 0.083, so the velocity loses roughly 8% of what
            // remains each frame.
            if(_hasGivenCommand == false)
                attachedRb.velocity = Vector3.Lerp(attachedRb.velocity, Vector3.zero, 5 * Time.deltaTime);
        }

        private void OnCollisionEnter(Collision other)
        {
        }

        private void Update()
        {
            // tilt is absolute Euler angles and replaces the root's local rotation each frame,
            // while the propeller adds SpeedRotate degrees per second around its own up axis.
            helicopterRoot.localRotation = Quaternion.Euler(tilt);
            propellerRoot.Rotate(Vector3.up, SpeedRotate * Time.deltaTime);
        }
    }
}
