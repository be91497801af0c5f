using UnityEngine;

namespace Runtime.Extensions
{
    public static class VectorExt
    {
        /// <summary>
        /// The test is strict: a distance exactly equal to lessThan is not close enough.
        /// </summary>
        public static bool CloseEnough(this Component component, Component other, float lessThan)
        {
            // Uses 3D world distance, so a height difference counts, unlike the flattened points
            // used for clustering.
            return Vector3.Distance(component.transform.position, other.transform.position) < lessThan;
        }

        public static bool CloseEnough(this Component component, Vector3 other, float lessThan)
        {
            return Vector3.Distance(component.transform.position, other) < lessThan;
        }

        public static bool FarEnough(this Component component, Component other, float biggerThan)
        {
            // The test is strict: a distance exactly equal to biggerThan is not far enough.
            return Vector3.Distance(component.transform.position, other.transform.position) > biggerThan;
        }
    }
}
