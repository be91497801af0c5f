/*
 * Handles the death of a plane mount by playing its destroy effect, then deciding whether the loss
 * ends the level. MountManager supplies the airport building's mount status and lock state. If a
 * plane is still usable, or materials have been collected and the airport is not locked, nothing
 * more happens. Otherwise the lock type picks the outcome: a timer lock fails the level, and a
 * material lock pans the camera to the cargo and shows the title screen.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Entity.Interaction;
using Runtime.Managers;
using Runtime.Entity.Mounts;
using Runtime.Entity.Units;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Signals;
using Cinemachine;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    public class PlaneMountKilledCommand : MVCCommand
    {
        [Inject] private BaseMount baseMount { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        [Inject] private ScreenSignals screenSignals { get; set; }

        public override void Execute()
        {
            // Non-plane mounts are left to MountKilledCommand, which skips planes, so each mount
            // death runs exactly one of the two.
            if (baseMount is not PlaneMount) return;
            var baseMountDestroyEffect = baseMount.BaseMountDestroyEffect;
            var instance = Object.Instantiate(baseMountDestroyEffect, baseMount.transform.position,
                baseMountDestroyEffect.transform.rotation);
            // The effect instance is destroyed once its particle system's main duration has
            // elapsed.
            Object.Destroy(instance.gameObject, instance.main.duration);
            
            // FirstOrDefault yields null when no airport exists, and the pattern test below is
            // then false.
            var airportBuildingVo = runtimeHqModel.AllHqBuildings.Where(vo => vo.buildingType == BuildingType.AIRPORT_BUILDING)
                .FirstOrDefault();
            var mountsStatus = MountManager.Instance.GetMountsStatus(runtimeHqModel, airportBuildingVo);
            // Returns early when a plane of the airport is still usable, or when materials have been
            // collected and CheckLock reports the airport as not locked.
            if (mountsStatus.Contains(false)
                || (airportBuildingVo is {CollectedMaterialVoNumber: {Count: > 0}} &&
                    !MountManager.Instance.CheckLock(airportBuildingVo)))
                return;
            // Lock reasons other than Timer and Material do nothing.
            switch (MountManager.Instance.CheckLockType(airportBuildingVo))
            {
                case LockedReason.Timer:
                    levelSignals.LevelFail.Dispatch();
                    break;
                case LockedReason.Material:
                    // The object tagged CargoRoot is passed to GetCargoCamera, and that camera's
                    // transform becomes the pan target.
                    var cargoRoot = GameObject.FindWithTag("CargoRoot");

                    cameraSignals.PanToObject.Dispatch(MountManager.Instance.GetCargoCamera(cargoRoot)
                        .transform);
                    screenSignals.onScreenActivated.Dispatch(Key.TitleScreen, true);
                    break;
            }
        }
    }
}
