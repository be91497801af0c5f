using System.Linq;
using MVC.Base.Runtime.Signals;
using Runtime.Data.ValueObject;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;



namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Shows the charge button while the player stands in the charge area of any unit, and hides it
    /// during combat or while an internal screen is open.
    /// </summary>
    public class HandleChargeAreaInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        private bool _isButtonVisible = false;
        private bool _isInCombat;
        private bool _hasOneUnit;

        protected override void OnInit()
        {
            // Every building is cast to HqBuildingController, so each one in the list must be of
            // that type for the subscription to work.
            var buildings = runtimeLevelDataModel.LevelSettableVo.ModelControllerVo.GetAllBuildingsList();
            foreach (var building in buildings)
            {
                var spawnerBuilding = building.To<HqBuildingController>();
                spawnerBuilding.OnUnitSpawned += OnSpawnerBuildingUnitSpawned;
            }
            gameplaySignals.AddListener(GameplaySignalNames.OnCombatStart, OnCombatStart);
            gameplaySignals.AddListener(GameplaySignalNames.OnCombatDone, OnCombatDone);
        }

        /// <summary>
        /// Unsubscribes from the same building list as OnInit, so spawn events do not reach this
        /// command once it is removed.
        /// </summary>
        protected override void OnRemove()
        {
            var buildings = runtimeLevelDataModel.LevelSettableVo.ModelControllerVo.GetAllBuildingsList();
            foreach (var building in buildings)
            {
                var spawnerBuilding = building.To<HqBuildingController>();
                spawnerBuilding.OnUnitSpawned -= OnSpawnerBuildingUnitSpawned;
            }
            gameplaySignals.RemoveListener(GameplaySignalNames.OnCombatStart,OnCombatStart);
            gameplaySignals.RemoveListener(GameplaySignalNames.OnCombatDone,OnCombatDone);
        }

        private void OnSpawnerBuildingUnitSpawned(UnitVo _)
        {
            // Set once and never cleared here.
            _hasOneUnit = true;
        }

        private void OnCombatDone(bool _)
        {
            _isInCombat = false;
        }

        private void OnCombatStart()
        {
            _isInCombat = true;
        }

        protected override void OnUpdate()
        {
            // Combat and open screens override the proximity check and hide the button at once.
            if (screenSignals.AnyInternalScreenOpens() || _isInCombat)
            {
                if (_isButtonVisible)
                {
                    
                    IsButtonVisible = false;
                }
                return;
            }
            // Units without a charge area collider are filtered out before the player-layer
            // overlap test is run.
            var objectExistsInAnyOf = Units
                .Where(x => x.UnitOnlyAreaData.ChargeAreaCollider)
                .Any(u => u.UnitOnlyAreaData.ChargeAreaCollider.TriggerArea(
                    targetLayerMask: PlayerLayerMask,
                    allocationSyle: AreaAllocationStyle.IgnoreTriggerArea));
            // The button state is written only when visibility changes, never on every frame.
            if (!_isButtonVisible && objectExistsInAnyOf)
            {
                IsButtonVisible = true;
                return;
            }
            
            if (_isButtonVisible && !objectExistsInAnyOf)
            {
                IsButtonVisible = false;
                return;
            }
        }
    }
}
