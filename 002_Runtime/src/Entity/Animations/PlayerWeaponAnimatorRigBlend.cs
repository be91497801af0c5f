/*
 * Holds serialized references to an animator, three rigs, a weapon list and a fire tween, with an
 * aiming hash and a weight field. At runtime its only behaviour is fetching the Animator from its
 * own GameObject each frame while the reference is still unassigned.
 */
using DG.Tweening;
using Runtime.Constants;
using Runtime.Entity.Animations.Vehicles;
using Runtime.Entity.Weapons;
using UnityEngine;
using UnityEngine.Animations.Rigging;

namespace Runtime.Entity.Animations
{
    public class PlayerWeaponAnimatorRigBlend : MonoBehaviour
    {
        
        [SerializeField] private Animator playerAnimator;
        [SerializeField] private Rig idleRig;
        [SerializeField] private Rig aimRig;
        [SerializeField] private Rig fireRig;
        /// <summary>
        /// Hashes the shared aiming parameter name once, so animator calls can take an int instead
        /// of a string.
        /// </summary>
        static readonly int IsAiming = Animator.StringToHash(StringConstants.ANIMATOR_IS_AIMING_KEY);
        private Tween _fireTween;
        [SerializeField] private WeaponList weaponList;

        private float _weight;

        private void Update()
        {
            if (playerAnimator == null) playerAnimator = GetComponent<Animator>();
        }
    }
}
