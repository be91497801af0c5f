using System;
using UnityEngine;

namespace Runtime.Utility
{
    /// <summary>
    /// A Vector3 that plain serializers can save; converts to and from Vector3 implicitly.
    /// </summary>
    [Serializable]
    public struct SerializableVector3
    {
        public float x;
        public float y;
        public float z;

        public SerializableVector3(Vector3 vector)
        {
            x = vector.x;
            y = vector.y;
            z = vector.z;
        }

        public Vector3 ToVector3() => new Vector3(x, y, z);

        public static implicit operator SerializableVector3(Vector3 vector) => new SerializableVector3(vector);
        public static implicit operator Vector3(SerializableVector3 vector) => vector.ToVector3();
    }
}
