using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Animator is required because the IK pass runs in OnAnimatorIK.
    /// </summary>
    [RequireComponent(requiredComponent:typeof(Animator))] // 0x8C99FC
    public class IKControl : MonoBehaviour
    {
        // Fields
        protected Animator animator; // 0x18
        /// <summary>
        /// IK targets are applied only while this is true.
        /// </summary>
        public bool ikActive; // 0x20
        /// <summary>
        /// A null target leaves that limb to the animation.
        /// </summary>
        public Transform rightHandObj; // 0x28
        public Transform leftHandObj; // 0x30
        public Transform lookObj; // 0x38
        public Transform rightFootObj; // 0x40
        public Transform leftFootObj; // 0x48
        /// <summary>
        /// Enables the extra spineRotation applied to the spine bone.
        /// </summary>
        public bool allowSpineRot; // 0x50
        public Quaternion spineRotation; // 0x54

        // Properties
        public Transform spine { get; private set; }

        // RVA: 0xB01084 Offset: 0xB01084 VA: 0xB01084
        private void Start() => animator = GetComponent<Animator>();

        // RVA: 0xB01108 Offset: 0xB01108 VA: 0xB01108
        private void OnAnimatorIK(int layerIndex) { }
    }
}
