/*
 * A concrete, serializable subclass of UnityEvent<string>, so Unity can show it and save it on
 * components.
 */
using System;
using UnityEngine.Events;

namespace LanlerelAnimations.Events
{
    [Serializable]
    public class StringEvent : UnityEvent<string>
    {
    }
}
