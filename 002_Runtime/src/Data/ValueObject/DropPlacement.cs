/*
 * Serializable drop spot: a point, a radius around it, and a greyTagCount.
 */
using System;
using Runtime.Utility;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct DropPlacement
    {
        public SerializableVector3 point;
        public float radius;
        public int greyTagCount;
    }
}
