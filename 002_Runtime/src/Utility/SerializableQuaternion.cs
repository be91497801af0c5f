/*
 * Stores a rotation as four public floats so that serializers handling plain fields can save it.
 * It converts both ways without normalizing.
 */
using System;
using UnityEngine;

namespace Runtime.Utility
{
    /// <summary>
    /// A Quaternion that plain serializers can save; converts to and from Quaternion implicitly.
    /// </summary>
    [Serializable]
    public struct SerializableQuaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public SerializableQuaternion(Quaternion rotation)
        {
            // The components are copied as they are, so a non-unit quaternion comes back
            // unchanged.
            x = rotation.x;
            y = rotation.y;
            z = rotation.z;
            w = rotation.w;
        }

        public Quaternion ToQuaternion() => new Quaternion(x, y, z, w);

        public static implicit operator SerializableQuaternion(Quaternion rotation) => new SerializableQuaternion(rotation);
        public static implicit operator Quaternion(SerializableQuaternion rotation) => rotation.ToQuaternion();
    }
}
