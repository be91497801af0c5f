/*
 * Bridges Unity vectors and DBSCAN points on the ground plane: Vector3 x and z become Point x and
 * y, and converting back sets height to 0, so a round trip loses y. VectorPointData pairs a point
 * with the index given at conversion.
 */
using DBSCAN;
using UnityEngine;

namespace Runtime.Extensions
{
    public static partial class ClusterExt
    {
        public static VectorPointData ConvertToPoint(this Vector3 vector3, int index)
        {
            return new VectorPointData(new Point
            {
                x = vector3.x,
                y = vector3.z
            }, index);
        }

        public static Vector3 ConvertToVector3(this Point point)
        {
            return new Vector3(point.x, 0, point.y);
        }

        public partial class VectorPointData : IPointData
        {
            private readonly Point _point;
            public int index;

            public VectorPointData(Point point, int index)
            {
                _point = point;
                this.index = index;
            }

            public Point Point => _point;
        }
    }
}
