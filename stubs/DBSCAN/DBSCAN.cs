// Stand-in for the DBSCAN clustering library: 2D points, point data, and Dbscan.CalculateClusters (density-based
// clustering: points with at least minimumPointsPerCluster neighbours within epsilon grow clusters); plus the
// operand/manager/data-item types the test context names in this namespace.
using System.Collections.Generic;
using System.Linq;

namespace DBSCAN
{
    public struct Point
    {
        public float x;
        public float y;
    }

    public interface IPointData
    {
        Point Point { get; }
    }

    public class Cluster<T>
    {
        public List<T> Objects { get; } = new List<T>();
    }

    public class ClusterSet<T>
    {
        public List<Cluster<T>> Clusters { get; } = new List<Cluster<T>>();
    }

    public static class Dbscan
    {
        public static ClusterSet<T> CalculateClusters<T>(IEnumerable<T> data, float epsilon, int minimumPointsPerCluster) where T : IPointData
        {
            var points = data.ToList();
            var labels = new int[points.Count]; // 0 unvisited, -1 noise, n cluster n
            // Points labelled -1 are noise and are dropped: this stub's ClusterSet holds only
            // Clusters, while the DBSCAN library's ClusterSet also returns such points as
            // UnclusteredObjects.
            var set = new ClusterSet<T>();
            List<int> Near(int i) => Enumerable.Range(0, points.Count).Where(j => Distance(points[i].Point, points[j].Point) <= epsilon).ToList();
            for (var i = 0; i < points.Count; i++)
            {
                if (labels[i] != 0) continue;
                var seeds = Near(i);
                if (seeds.Count < minimumPointsPerCluster)
                {
                    labels[i] = -1;
                    continue;
                }

                var cluster = new Cluster<T>();
                set.Clusters.Add(cluster);
                var id = set.Clusters.Count;
                for (var k = 0; k < seeds.Count; k++)
                {
                    var j = seeds[k];
                    if (labels[j] > 0) continue;
                    var wasUnvisited = labels[j] == 0;
                    labels[j] = id;
                    cluster.Objects.Add(points[j]);
                    if (!wasUnvisited) continue;
                    var more = Near(j);
                    if (more.Count >= minimumPointsPerCluster) seeds.AddRange(more.Where(m => labels[m] <= 0 && !seeds.Contains(m)));
                }
            }

            return set;
        }

        private static float Distance(Point a, Point b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public class DataItem
    {
    }

    public class DBSCANOperands<T>
    {
        public int queryThreshold;
        public int threshold;
        public List<DataItem> pointsBlocks;
        public List<DataItem> points;
    }

    public sealed class DBSCANManager<T>
    {
        public static DBSCANManager<T> Instance { get; } = new DBSCANManager<T>();

        public List<DataItem> GetDataStructure() => new List<DataItem>();
    }
}
