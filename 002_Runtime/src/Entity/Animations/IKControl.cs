/*
 * Holds inverse kinematics targets for the hands, feet, look direction and spine rotation of an
 * object that must carry an Animator.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    [RequireComponent(requiredComponent:typeof(Animator))]
    public class IKControl : MonoBehaviour
    {
        protected Animator animator;
        public bool ikActive;
        public Transform rightHandObj;
        public Transform leftHandObj;
        public Transform lookObj;
        public Transform rightFootObj;
        public Transform leftFootObj;
        public bool allowSpineRot;
        public Quaternion spineRotation;

        public Transform spine { get; private set; }

        /// <summary>
        /// The Animator is fetched in Start, so it is still null during Awake.
        /// </summary>
        private void Start() => animator = GetComponent<Animator>();

        private void OnAnimatorIK(int layerIndex) { }
    }
}
