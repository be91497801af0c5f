using System.Collections.Generic;
using DBSCAN;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using Runtime.Extensions.ClusterExt;
using Shapes;
using UnityEngine;

namespace Runtime.Entity.Cluster
{
    /// <summary>
    /// Lifecycle methods on this component also run in edit mode, not only in Play mode.
    /// </summary>
    [ExecuteAlways]
    public class UnitCluster : MonoBehaviour
    {
        [SerializeField] private Polygon    polygonShape;
        [SerializeField] private LineRenderer lineRenderer;
        private List<BaseUnitMono>          _baseUnitMono;
        
        /// <summary>
        /// Only this class can assign the center; other code reads it.
        /// </summary>
        public Vector3 clusterCenter { get; private set; }
        
        private          List<VectorPointData>        _cachedPoints;
        private          ClusterSet<VectorPointData>  _clusterSet;
        
        /// <summary>
        /// DBSCAN parameter: the minimum number of points needed to form a dense cluster.
        /// </summary>
        public int minPointPerCluster;
        /// <summary>
        /// DBSCAN parameter: the neighbourhood radius used to find each point's neighbours.
        /// </summary>
        public float epsilon ;

        public void AddUnits(List<BaseUnitMono> baseUnits)
        {
        }
        
        public void AddUnit(BaseUnitMono baseUnit)
        {
        }

        private void GeneratePointData()
        {
        }

        public List<UnitClusterVo> GetAllClusters()
        {
            return null;

        }

        public void CalculateCluster()
        {
        }

        public void ClearAllDeadAndNullUnits()
        {
        }
        
        public void ClearAll()
        {
        }
    }
}
