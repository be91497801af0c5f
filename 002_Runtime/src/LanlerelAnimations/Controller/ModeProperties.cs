/*
 * Serializable settings group for a mode: its starting status, a sound clip, a modifier asset, a
 * hold time, which states and stances it affects, the transition layers it may start from, and
 * UnityEvents for entering and exiting.
 */
using LanlerelAnimations.Scriptables;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LanlerelAnimations.Controller
{
    [Serializable]
    public class ModeProperties
    {
        /// <summary>
        /// Status starts as AbilityStatus.Idle on each new instance.
        /// </summary>
        [Tooltip("Index of the Ability")]
        public AbilityStatus Status = AbilityStatus.Idle;

        [Tooltip("Sound Played when the Ability Starts")]
        public AudioClip clip;

        [CreateScriptableAsset]
        [Tooltip("Modifies the Parameters of the Animal while a Mode is Active")]
        public ModeModifier modifier;

        [Tooltip("Require to Hold an Input to activate a Mode")]
        public FloatReference HoldByTime = new FloatReference(0f);
        [Tooltip("Affect the State Machine while the Mode is Active")]
        public AffectStates affect = AffectStates.None;
        [Tooltip("If you do not Wanna change the state. Set here which States wanna be affected")]
        public List<StateID> affectStates;

        /// <summary>
        /// Uses the same AffectStates enum as affect, applied here to Stances, and also starts at
        /// None.
        /// </summary>
        [Tooltip("Affect the Stance Property while the Mode is Active")]
        public AffectStates affect_Stance = AffectStates.None;
        [Tooltip("State Machine Stance to be applied while the Mode is active ")]
        public List<StanceID> Stances;

        [Tooltip("Animation Transitions Layer index that will only be allowed to activate this mode")]
        public List<int> TransitionFrom;

        /// <summary>
        /// Private but serialized, so it is set in the Inspector rather than from other classes.
        /// </summary>
        [SerializeField] bool ShowEvents;
        //Events
        public UnityEvent OnEnter;
        public UnityEvent OnExit;
    }
}
