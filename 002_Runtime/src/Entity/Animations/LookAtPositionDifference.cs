/*
 * Turns an object smoothly toward the direction it moved since the last frame.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class LookAtPositionDifference : MonoBehaviour
    {
        private Vector3 _prevPosition;
        public float rotationSpeed;
        public Vector3 overrideForward;

        private void OnEnable() => _prevPosition = transform.position;

        private void Update()
        {
            var difference = transform.position - _prevPosition;
            _prevPosition = transform.position;
            if (difference == Vector3.zero) return;
            // overrideForward names the local axis that should point along the movement; with
            // (1,0,0), the object's local X axis turns toward travel.
            var forward = overrideForward == Vector3.zero ? Vector3.forward : overrideForward;
            var target = Quaternion.LookRotation(difference) * Quaternion.Inverse(Quaternion.LookRotation(forward));
            // Slerp clamps its factor to 1, so once rotationSpeed * deltaTime reaches 1 the
            // rotation snaps straight to the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, target, rotationSpeed * Time.deltaTime);
        }
    }
}
