using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Turns the object to face the direction it moved since the previous frame.
    /// </summary>
    public class LookAtPositionDifference : MonoBehaviour
    {
        // Fields
        private Vector3 _prev; // 0x18
        public float rotationSpeed; // 0x24
        /// <summary>
        /// Forward axis used instead of the transform's own forward.
        /// </summary>
        public Vector3 overrideForward; // 0x28

        // RVA: 0x20B7434 Offset: 0x20B7434 VA: 0x20B7434
        private void OnEnable() => _prev = transform.position;

        // RVA: 0x20B7470 Offset: 0x20B7470 VA: 0x20B7470
        private void Update()
        {
            var difference = transform.position - _prev;
            _prev = transform.position;
            if (difference == Vector3.zero) return;
            var forward = overrideForward == Vector3.zero ? Vector3.forward : overrideForward;
            var target = Quaternion.LookRotation(difference) * Quaternion.Inverse(Quaternion.LookRotation(forward));
            transform.rotation = Quaternion.Slerp(transform.rotation, target, rotationSpeed * Time.deltaTime);
        }
    }
}
