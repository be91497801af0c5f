/*
 * Distance and conversion helpers. CloseEnough and FarEnough compare world positions with strict
 * inequalities, so a distance exactly equal to the threshold counts as neither. WithY replaces the
 * height, As3D lifts a Vector2 into the XZ plane with y set to 0, and As2D keeps x and y, dropping
 * z.
 */
using UnityEngine;

namespace Runtime.Extensions
{
    public static class VectorExt
    {
        public static bool CloseEnough(this Component component, Component other, float lessThan)
        {
            return Vector3.Distance(component.transform.position, other.transform.position) < lessThan;
        }

        public static bool CloseEnough(this Component component, Vector3 other, float lessThan)
        {
            return Vector3.Distance(component.transform.position, other) < lessThan;
        }

        public static Vector3 WithY(this Vector3 vector, float y) => new Vector3(vector.x, y, vector.z);

        public static Vector3 As3D(this Vector2 vector) => new Vector3(vector.x, 0f, vector.y);

        public static Vector2 As2D(this Vector3 vector) => new Vector2(vector.x, vector.y);

        public static bool FarEnough(this Component component, Component other, float biggerThan)
        {
            return Vector3.Distance(component.transform.position, other.transform.position) > biggerThan;
        }
    }
}
