// Stand-in for UnityEngine.Bounds (Unity engine math): written from the calls the game makes.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// A box kept as center and half-size extents; size, min and max are read-only here, unlike
    /// Unity's settable ones.
    /// </summary>
    [Serializable]
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        [JsonIgnore]
        public Vector3 size => extents * 2f;

        [JsonIgnore]
        public Vector3 min => center - extents;

        [JsonIgnore]
        public Vector3 max => center + extents;

        // Touching boxes count as overlapping, as in Unity.
        public bool Intersects(Bounds other)
        {
            Vector3 aMin = min;
            Vector3 aMax = max;
            Vector3 bMin = other.min;
            Vector3 bMax = other.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x
                   && aMin.y <= bMax.y && aMax.y >= bMin.y
                   && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        public override string ToString()
        {
            return "Center: " + center + ", Extents: " + extents;
        }
    }
}
