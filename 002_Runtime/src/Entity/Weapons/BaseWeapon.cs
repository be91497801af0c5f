/*
 * Base weapon that sets up its Animator clips and fires projectiles on a cooldown. Awake puts the
 * override controller on the Animator, renames the aim, fire and idle clips and swaps in any
 * override clips. Each UpdateWeaponState call in the Fire state checks the cooldown and records
 * the shot time. It then runs the subclass effect hook and asks the owner to spawn a projectile
 * from the muzzle.
 */
using System.Collections.Generic;
using UnityEngine;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using Runtime.Enums;

namespace Runtime.Entity.Weapons
{
    public class BaseWeapon : MonoBehaviour
    {
        public Transform muzzle;
        public WeaponVo weaponVo;
        
        /// <summary>
        /// Awake assigns this controller to the Animator, and the override clips are applied to
        /// this same controller object.
        /// </summary>
        public AnimatorOverrideController runtimeAnimatorController;
        public AnimationClip weaponAimClipOverride;
        public AnimationClip weaponFireClipOverride;
        public AnimationClip weaponIdleClipOverride;
        public AnimationClip weaponAimMoveClipOverride;
        public float randRangeOffset;

        private float _lastFireTime;

        public float range => weaponVo.shootRange;

        /// <summary>
        /// Clips are looked up by casting WeaponAnimationState values to indices into the
        /// controller's clip array. Aim and fire are set to play once; idle is set to loop.
        /// </summary>
        private void Awake()
        {
            var animator = GetComponent<Animator>();
            animator.runtimeAnimatorController = runtimeAnimatorController;
            // The Animator parameter takes the same fireRate that shortens the cooldown in
            // canFire.
            animator.SetFloat("FireSpeedMultiplier", weaponVo.fireRate);
            var clips = animator.runtimeAnimatorController.animationClips;
            var aimClip = clips[(int)WeaponAnimationState.Aim];
            aimClip.name = "aim";
            aimClip.wrapMode = WrapMode.Once;
            var fireClip = clips[(int)WeaponAnimationState.Fire];
            fireClip.name = "fire";
            fireClip.wrapMode = WrapMode.Once;
            var idleClip = clips[(int)WeaponAnimationState.Idle];
            idleClip.name = "idle";
            idleClip.wrapMode = WrapMode.Loop;
            
            // aim
            if (clips.Length > 0 && weaponAimClipOverride != null)
            {
                // The override clip is given the name and wrap mode of the clip it replaces before
                // ApplyOverrides swaps it in, so the override asset itself is changed.
                var clip = weaponAimClipOverride;
                clip.name = clips[(int)WeaponAnimationState.Aim].name;
                clip.wrapMode = clips[(int)WeaponAnimationState.Aim].wrapMode;
                runtimeAnimatorController.ApplyOverrides(new[] { new KeyValuePair<AnimationClip, AnimationClip>(clips[(int)WeaponAnimationState.Aim], clip) });
            }

            // fire
            if (clips.Length > 1 && weaponFireClipOverride != null)
            {
                var clip = weaponFireClipOverride;
                clip.name = clips[(int)WeaponAnimationState.Fire].name;
                clip.wrapMode = clips[(int)WeaponAnimationState.Fire].wrapMode;
                runtimeAnimatorController.ApplyOverrides(new[] { new KeyValuePair<AnimationClip, AnimationClip>(clips[(int)WeaponAnimationState.Fire], clip) });
            }

            // idle
            if (clips.Length > 2 && weaponIdleClipOverride != null)
            {
                var clip = weaponIdleClipOverride;
                clip.name = clips[(int)WeaponAnimationState.Idle].name;
                clip.wrapMode = clips[(int)WeaponAnimationState.Idle].wrapMode;
                runtimeAnimatorController.ApplyOverrides(new[] { new KeyValuePair<AnimationClip, AnimationClip>(clips[(int)WeaponAnimationState.Idle], clip) });
            }
        }

        /// <summary>
        /// The cooldown is fireDelay divided by fireRate, measured from the last shot. For example,
        /// fireDelay 1 and fireRate 2 allow a shot 0.5 s after the previous one.
        /// </summary>
        public bool canFire => Time.time >= _lastFireTime + weaponVo.fireDelay / weaponVo.fireRate;

        /// <summary>
        /// Empty hook for subclasses. It runs on each accepted shot before the projectile request.
        /// </summary>
        public virtual void DoFireEffect()
        {
        }

        /// <summary>
        /// Fire shoots once the cooldown allows: the effect plays and the owner spawns the projectile
        /// from the muzzle.
        /// </summary>
        public void UpdateWeaponState(BaseUnitMono owner, WeaponState weaponState)
        {
            if (weaponState != WeaponState.Fire || !canFire) return;
            // The shot time is stored before the effect and spawn, so the cooldown starts when the
            // shot is accepted.
            _lastFireTime = Time.time;
            DoFireEffect();
            // The target point lies range units straight ahead of the muzzle: a muzzle at (0,1,0)
            // facing +z with range 10 gives (0,1,10). With no SpawnProjectile handler nothing
            // spawns, but the cooldown and effect still apply.
            owner.SpawnProjectile?.Invoke(new ProjectileSpawnArgsVo { bulletPoolKey = weaponVo.bulletKey, speed = weaponVo.projectileSpeed, muzzleStart = new TransformVo(muzzle), targetAsVector = muzzle.position + muzzle.forward * range, damageChance = weaponVo.damageChance, damage = weaponVo.damage, range = range, firedTeam = owner.baseGameEntityVo.team, weaponType = weaponVo.weaponType });
        }

        /// <summary>
        /// Only Fire makes UpdateWeaponState act; Idle and Aim return immediately.
        /// </summary>
        public enum WeaponState
        {
            Idle,
            Aim,
            Fire
        }
    }
}
