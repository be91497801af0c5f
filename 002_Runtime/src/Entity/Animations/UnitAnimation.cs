/*
 * Drives a legacy Animation component by state. Awake registers each serialized clip under its
 * ClipType name. Each Play method cross-fades to one state unless it is already playing, and
 * records it as the current state. ReplaceClip swaps a state's clip and restarts it when that
 * state is current. UpdateAnimation picks move or idle from how far the transform travelled since
 * the previous call, and UpdateAnimatorWithTeamData resets that baseline.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class UnitAnimation : MonoBehaviour
    {
        /// <summary>
        /// Pairs an animation state with the clip to register for it in the inspector.
        /// </summary>
        [Serializable]
        public struct ClipMap
        {
            public ClipType clipType;
            public AnimationClip animationClip;
        }

        /// <summary>
        /// Each member's ToString() name, such as "AIM_MOVE", is the clip name used with the
        /// Animation component.
        /// </summary>
        public enum ClipType
        {
            MOVE, AIM, FIRE, DIE, IDLE, INJURED, AIM_MOVE,
        }
        [SerializeField] private List<ClipMap> clips;
        private readonly Dictionary<ClipType, string> _clipMap = new()
        {
            { ClipType.MOVE, "Move"},
            { ClipType.IDLE, "Idle"},
            { ClipType.AIM, "AimIdle"},
            { ClipType.FIRE, "AimStatic"},
            { ClipType.AIM_MOVE, "MoveAim"},
        };

        [SerializeField] private Animation animation;
        public AnimatorOverrideController animatorOverrideController = new AnimatorOverrideController();
        public float animationSpeedMultiplier = 1f;
        private Vector3 _lastPosition;
        
        private void Awake()
        {
            // Duplicate entries for one ClipType are all added under the same name.
            foreach (var clip in clips)
                animation.AddClip(clip.animationClip, clip.clipType.ToString());
        }

        /// <summary>
        /// Defaults to MOVE, the enum's first value, until any Play method runs.
        /// </summary>
        private ClipType _currentPlaying;
        
        private void OnDisable()
        {
        }

        /// <summary>
        /// Re-registers the new clip under the same state name, so callers can keep calling the
        /// Play methods unchanged.
        /// </summary>
        public void ReplaceClip(ClipType clipType, AnimationClip clip)
        {
            animation.RemoveClip(clipType.ToString());
            animation.AddClip(clip, clipType.ToString());

            // Restarts the state when it is current, so the new clip plays right away rather than
            // on the next state change.
            if (_currentPlaying == clipType)
            {
                animation.Play(clipType.ToString());
            }
        }

        public void PlayAim()
        {
            // The IsPlaying guard lets this be called every frame without restarting the fade.
            if(animation.IsPlaying(ClipType.AIM.ToString())) return;
            // CompleteOthers queues the fade to begin once the other playing animations finish,
            // rather than cutting them off.
            animation.CrossFadeQueued(ClipType.AIM.ToString(), 0.5f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.AIM;
        }
        
        public void PlayAimMove()
        {
            if (animation == null) return;

            if(animation.IsPlaying(ClipType.AIM_MOVE.ToString())) return;
            animation.CrossFadeQueued(ClipType.AIM_MOVE.ToString(), 0.75f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.AIM_MOVE;
        }
       
        /// <summary>
        /// forcePlayAgain skips the IsPlaying guard, so a shot queues another fire fade even while
        /// the fire clip is playing.
        /// </summary>
        public void PlayFire(bool forcePlayAgain = false)
        {
            if (animation == null) return;
            
            if(!forcePlayAgain && animation.IsPlaying(ClipType.FIRE.ToString())) return;
            animation.CrossFadeQueued(ClipType.FIRE.ToString(), 0.5f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.FIRE;
        }
        
        public void PlayIdle()
        {
            if (animation == null) return;

            if(animation.IsPlaying(ClipType.IDLE.ToString())) return;
            animation.CrossFadeQueued(ClipType.IDLE.ToString(), 0.75f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.IDLE;
        }
        
        public void PlayInjured()
        {
            if (animation == null) return;

            if(animation.IsPlaying(ClipType.INJURED.ToString())) return;
            animation.CrossFadeQueued(ClipType.INJURED.ToString(), 0.5f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.INJURED;
        }
        
        public void PlayMove()
        {
            if (animation == null) return;

            if(animation.IsPlaying(ClipType.MOVE.ToString())) return;
            animation.CrossFadeQueued(ClipType.MOVE.ToString(), 0.75f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.MOVE;
        }
        
        public void PlayDead()
        {
            if (animation == null) return;

            if(animation.IsPlaying(ClipType.DIE.ToString())) return;
            // Uses the shortest fade, 0.1 s, so death takes over almost at once; the others use
            // 0.5 s or 0.75 s.
            animation.CrossFadeQueued(ClipType.DIE.ToString(), 0.1f, 0, QueueMode.CompleteOthers);
            _currentPlaying = ClipType.DIE;
        }

        public void ToggleMove(bool isMoving)
        {
            if (isMoving) PlayMove();
            else PlayIdle();
        }

        /// <summary>
        /// Plays move while the unit changed position since the last call, idle otherwise.
        /// </summary>
        public void UpdateAnimation()
        {
            // Moving more than 0.01 units since the last call counts as moving: a step of 0.02
            // gives 0.0004 > 0.0001, so move plays.
            ToggleMove((transform.position - _lastPosition).sqrMagnitude > 0.0001f);
            // Stores the position so the next call measures only the motion made in between.
            _lastPosition = transform.position;
        }

        public void UpdateAnimatorWithTeamData()
        {
            // Resets the movement baseline so the next UpdateAnimation does not read a jump as
            // motion.
            _lastPosition = transform.position;
            PlayIdle();
        }
    }
}
