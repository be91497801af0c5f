/*
 * Serializable records that pair a StateID or a StanceID with OnEnter and OnExit UnityEvents,
 * assignable in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace LanlerelAnimations.Controller
{
    [Serializable]
    public class OnEnterExitState
    {
        public StateID ID;
        public UnityEvent OnEnter, OnExit;
    }

    [Serializable]
    public class OnEnterExitStance
    {
        public StanceID ID;
        public UnityEvent OnEnter, OnExit;
    }
}
