/*
 * Holds a visual root, an idle angle, per-axis velocity scales and previous-position and
 * smoothed-velocity state for a plane.
 */
using UnityEngine;

namespace Runtime.Entity.Animations.Vehicles
{
    public class PlaneAnimation : MonoBehaviour
    {
        [SerializeField] private Transform visualRoot;
        public float idleAngle;
        public float velocityYScale;
        public float velocityXScale;

        private Vector3 _prevPos;
        private Vector3 _smoothVelocity;

        private void FixedUpdate()
        {
        }
    }
}
