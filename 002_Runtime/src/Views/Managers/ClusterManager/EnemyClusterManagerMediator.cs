/*
 * Connects level and gameplay signals to the enemy cluster view. On level start, and again
 * whenever a new section loads, it gives the view every unit in the runtime unit model so the view
 * can rebuild its cluster set. Requests to calculate clusters are forwarded straight to the view.
 * The clusters the view reports back are sent out again as OnEnemyClustersCalculated.
 */
using System.Collections.Generic;
using DBSCAN;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Cluster;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Unit;
using Runtime.Signals;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Managers.ClusterManager
{
    public class EnemyClusterManagerMediator : Mediator
    {
        #region Injects

        [Inject] private EnemyClusterManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        #endregion

        private void OnLevelStart()
        {
            view.OnUnitsLoaded(runtimeUnitModel.AllUnits);
        }

        private void OnSectionLoaded()
        {
            view.OnUnitsLoaded(runtimeUnitModel.AllUnits);
        }

        private void OnUnitClusterCalculated(List<UnitClusterVo> clusters)
        {
            gameplaySignals.OnEnemyClustersCalculated.Dispatch(clusters);
        }

        public override void OnRegister()
        {
            levelSignals.LevelStart.AddListener(OnLevelStart);
            levelSignals.OnNewSectionLoaded.AddListener(OnSectionLoaded);
            // Both this signal and the next end in the same calculation, because the view's
            // RequestCalculateUnitClusters only calls CalculateUnitCluster.
            gameplaySignals.RequestCalculateEnemyClusters.AddListener(view.RequestCalculateUnitClusters);
            gameplaySignals.CalculateEnemyClusters.AddListener(view.CalculateUnitCluster);
            view.OnUnitClusterCalculated += OnUnitClusterCalculated;
        }

        public override void OnRemove()
        {
            // Each listener added in OnRegister is removed here with the same method group, so the
            // view's event and the signals drop their handlers together.
            levelSignals.LevelStart.RemoveListener(OnLevelStart);
            levelSignals.OnNewSectionLoaded.RemoveListener(OnSectionLoaded);
            gameplaySignals.RequestCalculateEnemyClusters.RemoveListener(view.RequestCalculateUnitClusters);
            gameplaySignals.CalculateEnemyClusters.RemoveListener(view.CalculateUnitCluster);
            view.OnUnitClusterCalculated -= OnUnitClusterCalculated;
        }
    }
}
