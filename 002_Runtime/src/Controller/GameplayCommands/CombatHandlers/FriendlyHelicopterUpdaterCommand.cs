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

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    /// <summary>
    /// Updater command for friendly helicopters. Injects gameplay, model and unit-model
    /// dependencies and keeps a list of enemy clusters.
    /// </summary>
    public class FriendlyHelicopterUpdaterCommand : BaseUpdaterCommand
    {
        #region Injects
        
        [Inject] GameplaySignals gameplaySignals { get; set; }
        [Inject] ModelSignals modelSignals { get; set; }
        [Inject] IRuntimeUnitModel runtimeUnitModel { get; set; }
        #endregion

        #region Private Variables
        /// <summary>
        /// Holds the enemy clusters the helicopters are steered toward.
        /// </summary>
        private List<UnitClusterVo> _enemyClusters;

        #endregion

        #region Private Methods

        Vector3 FindClosestEnemyCluster(Vector3 from)
        {
            return Vector3.zero;
        }

        BaseUnitMono[] GetAllEnemyUnits()
        {
            return null;
        }


        private void OnUnitAdded(UnitVo unitVo)
        {
        }

        private void OnUnitRemoved(UnitVo obj)
        {
        }
        
        private void FindAlreadyPresentHelicoptersAndSetParams()
        {
        }

        void SetFriendlyChopperParams(UnitVo unitVo, Vector3 moveToPoint, IEnumerable<BaseUnitMono> enemyList)
        {
        }

        void OnEnemyClustersCalculated(List<UnitClusterVo> obj)
        {
           
        }
        
        #endregion

        #region Overridden Methods

        protected override void OnInit()
        {
           
        }

        

        protected override void OnRemove()
        {
            
        }
        

        #endregion
    }
}
