/*
 * Steers player helicopters toward enemy groups. An air support spawn asks for enemy clusters to
 * be calculated. When the clusters arrive they are stored and every existing unit is rechecked. A
 * player helicopter added later is handled on arrival. Each qualifying helicopter flies to the
 * cluster center nearest it, targets the enemy nearest that point and fights on its own. Listeners
 * are attached in OnInit and detached in OnRemove.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Controller.GameplayCommands;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using Runtime.Model;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Runtime.ControllerCommand;

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    public class FriendlyHelicopterUpdaterCommand : BaseUpdaterCommand
    {
        #region Injects
        
        [Inject] GameplaySignals gameplaySignals { get; set; }
        [Inject] ModelSignals modelSignals { get; set; }
        [Inject] IRuntimeUnitModel runtimeUnitModel { get; set; }
        #endregion

        #region Private Variables
        /// <summary>
        /// Holds the latest list from OnEnemyClustersCalculated and stays null until the first
        /// calculation.
        /// </summary>
        private List<UnitClusterVo> _enemyClusters;

        #endregion

        #region Private Methods

        Vector3 FindClosestEnemyCluster(Vector3 from)
        {
            // With no clusters the chopper stays where it is.
            if (_enemyClusters == null || _enemyClusters.Count == 0) return from;
            // Compares squared distances, which keeps the same order without square roots.
            // Clusters at distances 3 and 5 give 9 and 25, so the first is chosen.
            return _enemyClusters.OrderBy(cluster => (cluster.clusterCenter - from).sqrMagnitude).First().clusterCenter;
        }
        BaseUnitMono[] GetAllEnemyUnits()
        {
            // Keeps enemy-faction units whose reference exists and is not dead.
            return runtimeUnitModel.AllUnits.Where(unitVo => unitVo.faction == Enums.Faction.Enemy)
                .Select(unitVo => unitVo.reference).Where(unit => unit != null && !unit.isDead).ToArray();
        }


        private void OnUnitAdded(UnitVo unitVo)
        {
            // Only player-faction helicopters with a live reference go on. Before any clusters
            // exist they are sent to their own position.
            if (unitVo.unitType != Enums.UnitType.HELICOPTER || unitVo.faction != Enums.Faction.Player || unitVo.reference == null) return;
            SetFriendlyChopperParams(unitVo, FindClosestEnemyCluster(unitVo.reference.transform.position), GetAllEnemyUnits());
        }

        private void OnUnitRemoved(UnitVo _)
        {
        }
        
        private void FindAlreadyPresentHelicoptersAndSetParams()
        {
            // Iterates an array copy of AllUnits, so the loop does not enumerate the model's
            // collection directly.
            foreach (var unitVo in runtimeUnitModel.AllUnits.ToArray()) OnUnitAdded(unitVo);
        }
        /// <summary>
        /// Sends the chopper to the point, its rockets aimed there, and lets it fight the nearest of the enemies.
        /// </summary>
        void SetFriendlyChopperParams(UnitVo unitVo, Vector3 moveToPoint, IEnumerable<BaseUnitMono> enemyList)
        {
            // References that are not HelicopterUnit are ignored.
            if (unitVo.reference is not HelicopterUnit helicopterUnit) return;
            helicopterUnit.MoveTo(moveToPoint, moveToPoint);
            // FirstOrDefault leaves the target null when the enemy list is empty.
            helicopterUnit.currentTargetCombatUnit = enemyList
                .OrderBy(enemy => (enemy.transform.position - moveToPoint).sqrMagnitude).FirstOrDefault();
            helicopterUnit.AllowAutonomousCombat(true);
        }
        void OnEnemyClustersCalculated(List<UnitClusterVo> enemyClusters)
        {
            _enemyClusters = enemyClusters;
            // All present helicopters are redirected with the new clusters, not just newly added
            // ones.
            FindAlreadyPresentHelicoptersAndSetParams();
        }

        void OnAirSupportSpawned()
        {
            // Only requests the calculation; the repositioning happens when
            // OnEnemyClustersCalculated receives the result.
            gameplaySignals.RequestCalculateEnemyClusters.Dispatch();
        }
        
        #endregion

        #region Overridden Methods

        protected override void OnInit()
        {
            modelSignals.OnUnitAdded.AddListener(OnUnitAdded);
            modelSignals.OnUnitRemoved.AddListener(OnUnitRemoved);
            gameplaySignals.OnEnemyClustersCalculated.AddListener(OnEnemyClustersCalculated);
            gameplaySignals.OnAirSupportSpawned.AddListener(OnAirSupportSpawned);
        }
        protected override void OnRemove()
        {
            modelSignals.OnUnitAdded.RemoveListener(OnUnitAdded);
            modelSignals.OnUnitRemoved.RemoveListener(OnUnitRemoved);
            gameplaySignals.OnEnemyClustersCalculated.RemoveListener(OnEnemyClustersCalculated);
            gameplaySignals.OnAirSupportSpawned.RemoveListener(OnAirSupportSpawned);
        }
        

        #endregion
    }
}
