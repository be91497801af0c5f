/*
 * Static helpers for work on the XZ plane. compute copies the input and returns that copy as is
 * when fewer than three points remain. Otherwise it starts from the lowest-z point and makes
 * selection passes, removing an entry per pass unless loop is set. ccw returns the 2D cross
 * product of p1→p2 and p1→p3 in x and z.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Extensions
{
    public static class ConvexHull
    {
        public static List<Vector3> compute(List<Vector3> points, bool loop = false)
        {
            var array = new List<Vector3>(points);
            // default is Vector3.zero, so a real point at the origin is dropped as well.
            array.RemoveAll(p => p == default);
            if (array.Count < 3) return array;

            var pointIndex = 0;
            var point = lowestZCoord(array);
            int hull;
            do
            {
                var candidate = array[0];
                hull = pointIndex;
                for (var i = 1; i < array.Count; i++)
                {
                    if (array[i] == point)
                        hull = pointIndex;
                    else if (!loop && Vector3.Distance(point, array[i]) > Vector3.Distance(point, candidate))
                        continue;
                    candidate = array[i];
                }

                pointIndex = hull;
                point = candidate;
                if (loop) continue;
                if (pointIndex == 0) array.RemoveAt(0);
                else array.RemoveAt(pointIndex);
            } while (pointIndex != 0);

            return new List<Vector3>(array);
        }

        /// <summary>
        /// Ties on z, within Mathf.Approximately, go to the smaller x: (2,0,1), (1,0,1), (5,0,3)
        /// gives (1,0,1).
        /// </summary>
        private static Vector3 lowestZCoord(List<Vector3> array)
        {
            var leadCoordinate = array[0]; // the coordinate we are trying to update
            foreach (var p in array)
            {
                if (leadCoordinate.z < p.z) continue;
                if (Mathf.Approximately(leadCoordinate.z, p.z) && leadCoordinate.x <= p.x) continue;
                leadCoordinate = p;
            }

            return leadCoordinate;
        }

        private static void swap(ref Vector3[] array, int idxA, int idxB)
        {
            (array[idxA], array[idxB]) = (array[idxB], array[idxA]);
        }

        /// <summary>
        /// Positive when p3 lies counter-clockwise from p2 around p1 in x–z coordinates: (0,0,0),
        /// (1,0,0), (0,0,1) gives 1.
        /// </summary>
        public static float ccw(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            return (p2.x - p1.x) * (p3.z - p1.z) - (p3.x - p1.x) * (p2.z - p1.z);
        }
    }
}
