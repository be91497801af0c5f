/*
 * Keeps a UnitCluster filled and runs the clustering when asked. OnUnitsLoaded empties it and then
 * adds back only the units that should be clustered. CalculateUnitCluster first drops dead or null
 * units, then calculates, then passes every cluster to OnUnitClusterCalculated if anything is
 * listening.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Cluster;
using Runtime.Entity.Units;
using UnityEngine.Events;

namespace Runtime.Views.Managers.ClusterManager
{
    public class EnemyClusterManagerView : MVC.Base.Runtime.Abstract.View.MVCView
    {
        public UnityAction<List<UnitClusterVo>> OnUnitClusterCalculated;
        public UnitCluster unitCluster;

        public void OnUnitsLoaded(List<UnitVo> allUnits)
        {
            unitCluster.ClearAll();
            foreach (var unitVo in allUnits)
            {
                // A unit must be flagged for clustering and still have a live game object, because
                // its BaseUnitMono is fetched from that object.
                if (unitVo.shouldBeConsideredInCluster && unitVo.gameObjectRef)
                    unitCluster.AddUnit(unitVo.gameObjectRef.GetComponent<BaseUnitMono>());
            }
        }


        public void CalculateUnitCluster()
        {
            unitCluster.ClearAllDeadAndNullUnits();
            unitCluster.CalculateCluster();
            OnUnitClusterCalculated?.Invoke(unitCluster.GetAllClusters());
        }

        public void RequestCalculateUnitClusters()
        {
            CalculateUnitCluster();
        }
    }
}
