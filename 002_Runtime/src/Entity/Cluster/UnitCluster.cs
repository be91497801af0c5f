/*
 * Collects units and groups them by ground position with DBSCAN. Units are added without
 * duplicates. CalculateCluster drops dead or destroyed units, turns each remaining position into a
 * point that stores its list index, runs Dbscan, and stores the resulting cluster set and the mean
 * position of all units. GetAllClusters maps those stored indices back into the unit list, so the
 * list must stay unchanged between a calculation and that lookup.
 */
using System.Collections.Generic;
using System.Linq;
using DBSCAN;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using static Runtime.Extensions.ClusterExt;
using Shapes;
using UnityEngine;

namespace Runtime.Entity.Cluster
{
    [ExecuteAlways]
    public class UnitCluster : MonoBehaviour
    {
        [SerializeField] private Polygon    polygonShape;
        [SerializeField] private LineRenderer lineRenderer;
        private List<BaseUnitMono>          _baseUnits;
        
        public Vector3 clusterCenter { get; private set; }
        
        private          List<VectorPointData>        _cachedPoints;
        private          ClusterSet<VectorPointData>  _clusterSet;
        
        /// <summary>
        /// Both DBSCAN parameters are passed unchanged to Dbscan.CalculateClusters: the minimum
        /// points for a cluster and the neighbourhood radius.
        /// </summary>
        public int minPointPerCluster;
        public float epsilon ;

        public void AddUnits(List<BaseUnitMono> baseUnits)
        {
            foreach (var baseUnit in baseUnits) AddUnit(baseUnit);
        }
        
        public void AddUnit(BaseUnitMono baseUnit)
        {
            _baseUnits ??= new List<BaseUnitMono>();
            // Contains is a linear scan, and it keeps each unit in the list once.
            if (!_baseUnits.Contains(baseUnit)) _baseUnits.Add(baseUnit);
        }

        /// <summary>
        /// One point per unit on the ground plane, indexed like the unit list.
        /// </summary>
        private void GeneratePointData()
        {
            _cachedPoints = new List<VectorPointData>();
            // The index stored in each point is the unit's position in _baseUnits, which is what
            // GetAllClusters uses to find the unit again.
            for (var i = 0; i < _baseUnits.Count; i++) _cachedPoints.Add(_baseUnits[i].transform.position.ConvertToPoint(i));
        }

        /// <summary>
        /// The clusters of the last calculation, each with its living soldiers and their center.
        /// </summary>
        public List<UnitClusterVo> GetAllClusters()
        {
            var clusters = new List<UnitClusterVo>();
            if (_clusterSet == null) return clusters;
            for (var i = 0; i < _clusterSet.Clusters.Count; i++)
            {
                // Units are filtered again because they can die or be destroyed after the
                // calculation; a cluster with no living units is skipped, but clusterId keeps the
                // DBSCAN index, so ids can have gaps.
                var soldiers = _clusterSet.Clusters[i].Objects.Select(point => _baseUnits[point.index]).Where(unit => unit && !unit.isDead).ToList();
                if (soldiers.Count == 0) continue;
                var center = soldiers.Aggregate(Vector3.zero, (sum, unit) => sum + unit.transform.position) / soldiers.Count;
                clusters.Add(new UnitClusterVo { clusterId = i, clusterCenter = center, soliders = soldiers });
            }

            return clusters;
        }

        /// <summary>
        /// Groups the living units with DBSCAN over their ground positions.
        /// </summary>
        public void CalculateCluster()
        {
            _baseUnits ??= new List<BaseUnitMono>();
            ClearAllDeadAndNullUnits();
            GeneratePointData();
            _clusterSet = Dbscan.CalculateClusters(_cachedPoints, epsilon, minPointPerCluster);
            // The overall center averages every remaining unit whether or not it was clustered,
            // and falls back to this object's position when no units remain.
            clusterCenter = _baseUnits.Count == 0 ? transform.position : _baseUnits.Aggregate(Vector3.zero, (sum, unit) => sum + unit.transform.position) / _baseUnits.Count;
        }

        public void ClearAllDeadAndNullUnits()
        {
            _baseUnits?.RemoveAll(unit => !unit || unit.isDead);
        }
        
        public void ClearAll()
        {
            _baseUnits?.Clear();
            _cachedPoints?.Clear();
            // With the cluster set cleared, GetAllClusters returns an empty list until the next
            // CalculateCluster.
            _clusterSet = null;
        }
    }
}
