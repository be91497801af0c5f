/*
 * Spins the object about its local Y axis at RotationSpeed times 25 degrees per second (125 with
 * the default 5) while the component is enabled.
 */
using UnityEngine;

namespace BELRARO.MF
{
    public class MF_Rotator : MonoBehaviour
    {
        public float RotationSpeed = 5f;

        private bool _isEnabled;

        private void OnEnable()
        {
            _isEnabled = true;
        }

        private void OnDisable()
        {
            _isEnabled = false;
        }

        private void Update()
        {
            if (_isEnabled == false)
                return;

            transform.Rotate(new Vector3(0, RotationSpeed, 0) *
                             (Time.deltaTime * 25));
        }
    }
}
