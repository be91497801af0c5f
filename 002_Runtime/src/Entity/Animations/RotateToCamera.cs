/*
 * Turns this object each frame so its forward axis points at the main camera.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class RotateToCamera : MonoBehaviour
    {
        private Camera _camera;

        private void OnEnable()
        {
            // Cached on enable, so a main camera that appears later is only picked up after a
            // re-enable.
            _camera = Camera.main;
        }

        private void LateUpdate()
        {
            if (_camera == null) return;
            transform.LookAt(_camera.transform);
        }
    }
}
