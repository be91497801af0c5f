/*
 * Spins wheel transforms each frame by the angle a wheel of wheelRadius rolls through at the
 * vehicle's current speed.
 */
using Runtime.Entity.Controls;
using UnityEngine;

namespace Runtime.Entity.Animations.Vehicles
{
    public class WheelRotator : MonoBehaviour
    {
        [SerializeField] private VehicleController _vehicleController;
        [SerializeField] private Transform[] wheelRoots;
        public Vector3 localRotationAxis;
        public float wheelRadius;

        private void Update()
        {
            if (_vehicleController == null) return;
            
            foreach (var wheelRoot in wheelRoots)
            {
                var velocity = _vehicleController.velocity;
                // Uses only the speed, so the spin direction is fixed by localRotationAxis and
                // does not reverse when the vehicle reverses.
                var distance = velocity.magnitude * Time.deltaTime;
                var inverseRadius = 1f / wheelRadius;
                // Arc length over radius gives radians: speed 5 with dt 0.02 gives 0.1 units; at
                // radius 0.5 that is 0.2 rad, about 11.46°. wheelRadius must be non-zero.
                var angle = distance * inverseRadius * Mathf.Rad2Deg;
            
                // The axis is scaled by the angle, so (1,0,0) spins about local x; this is applied
                // after the existing local rotation.
                wheelRoot.localRotation *= Quaternion.Euler(localRotationAxis * angle);
            }
        }
    }
}
