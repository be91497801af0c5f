/*
 * On a headquarters building update, checks for the ammo building at level 1, pans the camera to
 * it, and records the ammo upgrade tutorial as done so later updates skip it.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.TutorialModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class ShowAmmoUpgradeTutorialCommand : MVCCommand
    {
        [Inject] private HqBuildingVo updatedBuilding { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        
        public override void Execute()
        {
            // The first time the ammo building is built, the camera shows it, once.
            if (updatedBuilding.buildingType != Enums.BuildingType.AMMO_BUILDING || updatedBuilding.buildingStatsVo.buildingLevel != 1
                || tutorialModel.HasTutorialCompletedForLevel(Enums.TutorialType.AMMO_UPGRADE, 0)) return;
            // With no scene object the pan is skipped, but the tutorial is still marked completed.
            if (updatedBuilding.gameObjectRef) cameraSignals.PanInOutToObject.Dispatch(updatedBuilding.gameObjectRef.transform);
            // Level 0 is the key used for both the check and this record.
            tutorialModel.SetTutorialCompleted(Enums.TutorialType.AMMO_UPGRADE, 0);
        }
    }
}
