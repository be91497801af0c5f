using System;
using UnityEngine;

namespace LanlerelAnimations.Scriptables
{
    /// <summary>
    /// A float set in place.
    /// </summary>
    [Serializable]
    public class FloatReference
    {
        public float Value;

        public FloatReference(float value) => Value = value;
    }

    /// <summary>
    /// Animal parameters changed while a mode is active.
    /// </summary>
    public class ModeModifier : ScriptableObject
    {
    }
}
