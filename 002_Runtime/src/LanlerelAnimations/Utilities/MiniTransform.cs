/*
 * Serializable named position and scale, with no rotation field, unlike a full Transform.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace LanlerelAnimations.Utilities
{
    [Serializable]
    public class MiniTransform
    {
        public string name;
        public Vector3 Position;
        public Vector3 Scale;
    }
}
