/*
 * Spins the object about its local axes each frame by eulerAnglesSpeed scaled to frame time.
 */
using UnityEngine;

namespace NorreFen.Helper
{
    public class TransformRotate : MonoBehaviour
    {
        public Vector3 eulerAnglesSpeed;

        /// <summary>
        /// Returns dynamic Deltatime
        /// </summary>
        float CDeltatime
        {
            get
            {
                // This equals 1 at 60 fps, so eulerAnglesSpeed of (0,1,0) gives 60 degrees per
                // second.
                return Time.deltaTime * 60;
            }
        }

        void Update()
        {
            transform.localRotation *= Quaternion.Euler(eulerAnglesSpeed * CDeltatime);
        }
    }
}
