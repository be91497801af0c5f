using UnityEngine;

namespace Runtime.Helper
{
    public static class Calculations
    {
        /// <summary>
        /// A random point on the flat circle of the radius around the center.
        /// </summary>
        public static Vector3 GetRandomPosOnCircle(Vector3 center, float radius)
        {
            var angle = Random.Range(0f, Mathf.PI * 2f);
            return center + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
        }
    }
}
