using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Blends the gun root between the idle and aim points according to the animator's aiming
    /// state.
    /// </summary>
    public class PlayerGunRootAnimationHandler : MonoBehaviour
    {
        // Fields
        private static readonly int IsAiming; // 0x0
        public Transform pointAim; // 0x18
        public Transform pointIdle; // 0x20
        public Transform gunRoot; // 0x28
        public Animator playerAnimator; // 0x30
        public IKControl ikControl; // 0x38
        /// <summary>
        /// Blend factor from 0 (idle) to 1 (aim).
        /// </summary>
        private float _currentLerp; // 0x40

        // RVA: 0xAB84BC Offset: 0xAB84BC VA: 0xAB84BC
        private void Update()
        {
            _currentLerp = Mathf.MoveTowards(_currentLerp, playerAnimator.GetBool(IsAiming) ? 1f : 0f, Time.deltaTime * 5f);
            gunRoot.SetPositionAndRotation(Vector3.Lerp(pointIdle.position, pointAim.position, _currentLerp),
                Quaternion.Slerp(pointIdle.rotation, pointAim.rotation, _currentLerp));
        }

        // RVA: 0xAB86C8 Offset: 0xAB86C8 VA: 0xAB86C8
        static PlayerGunRootAnimationHandler() => IsAiming = Animator.StringToHash("IsAiming");
    }
}
