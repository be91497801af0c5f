/*
 * Activates the tank HQ unit when the injected building is the tank hangar or an unlocked tank
 * stack, then dispatches an update for the tank hangar.
 */
using Runtime.Data.ValueObject;
using Runtime.Entity;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using Runtime.Views;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpgradeTankStackerCommand : MVCCommand
    {
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            // A tank hangar paid for, or an unlocked tank stack, opens the tank hangar.
            if (hqBuildingVo.buildingType != BuildingType.TANK_HANGAR && (!hqBuildingVo.IsUnlocked || hqBuildingVo.buildingType != BuildingType.TANK_STACK)) return;
            runtimeHqModel.ActivateTankHqUnit();
            var tankHangar = runtimeHqModel.GetBuildingByType(BuildingType.TANK_HANGAR);
            // ActivateTankHqUnit has already run even when no tank hangar building exists and no
            // update is sent.
            if (tankHangar != null) modelSignals.OnHqBuildingUpdated.Dispatch(tankHangar);
        }
    }
}
