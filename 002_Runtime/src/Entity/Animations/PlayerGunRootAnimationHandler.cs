/*
 * Blends a gun root between an idle pose and an aiming pose each frame, following the Animator's
 * aiming flag.
 */
using Runtime.Constants;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class PlayerGunRootAnimationHandler : MonoBehaviour
    {
        private static readonly int IsAiming;
        public Transform pointAim;
        public Transform pointIdle;
        public Transform gunRoot;
        public Animator playerAnimator;
        public IKControl ikControl;
        private float _currentLerp;

        private void Update()
        {
            // The blend moves by 5 per second, so a full switch takes 0.2 s; at deltaTime 0.02
            // that is ten frames of 0.1.
            _currentLerp = Mathf.MoveTowards(_currentLerp, playerAnimator.GetBool(IsAiming) ? 1f : 0f, Time.deltaTime * 5f);
            gunRoot.SetPositionAndRotation(Vector3.Lerp(pointIdle.position, pointAim.position, _currentLerp),
                Quaternion.Slerp(pointIdle.rotation, pointAim.rotation, _currentLerp));
        }

        /// <summary>
        /// Hashes the aiming parameter name once for all instances.
        /// </summary>
        static PlayerGunRootAnimationHandler() => IsAiming = Animator.StringToHash(StringConstants.ANIMATOR_IS_AIMING_KEY);
    }
}
