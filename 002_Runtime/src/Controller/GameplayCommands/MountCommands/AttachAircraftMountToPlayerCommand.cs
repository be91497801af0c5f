/*
 * Puts the player into a newly spawned plane at the HQ airport. It finds the player and airport
 * through the runtime models, builds a plane unit from entity data, adds it to the unit model and
 * announces it. It then links driver and mount both ways, moves the airport's bombs onto the plane
 * and records it among the HQ mounts. Finally it dispatches the attach, camera and screen signals.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.EntityData;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using UnityEngine;
using Runtime.Managers;
using Runtime.Extensions;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    public class AttachAircraftMountToPlayerCommand:MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        [Inject] private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        [Inject] private Runtime.Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        
        public override void Execute()
        {
            // While the airport's plane is ready, a plane from its entity data spawns at the airport's
            // aircraft, the player boards it, the camera follows it and the bomb screen opens.
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            var airport = runtimeHqModel.GetBuildingByType(BuildingType.AIRPORT_BUILDING)?.Mono as Entity.Buildings.AirportHqBuildingMono;
            // Stops with nothing spawned if there is no player soldier, no airport of type
            // AirportHqBuildingMono, a player who is already mounted, or a destroyed plane.
            if (player == null || airport == null || player.currentMount != null || airport.airportHqBuildingVo.isPlaneDestroyed) return;
            // Fields are set on the result of CloneNewInstance, not on the object stored in the
            // entity data model.
            var planeVo = ((UnitVo)entityDataModel.GetDataFor(PoolKey.Mount_Plane_1)).CloneNewInstance();
            planeVo.poolKey = PoolKey.Mount_Plane_1;
            planeVo.cachedPosition = airport.planeSpawnPos;
            planeVo.cachedRotation = airport.planeSpawnRot;
            runtimeUnitModel.AddUnit(planeVo);
            modelSignals.OnUnitAdded.Dispatch(planeVo);
            // The reference is read only after AddUnit and the OnUnitAdded dispatch. If it is not
            // a PlaneMount, the command stops before any driver, bomb or signal step.
            if (planeVo.reference is not Entity.Mounts.PlaneMount plane) return;
            plane.AttachDriver(player);
            player.currentMount = plane;
            // The plane takes the airport's loaded bombs and is the HQ's plane until it returns.
            plane.bombCount = airport.airportHqBuildingVo.bombCount;
            airport.airportHqBuildingVo.bombCount = 0;
            runtimeHqModel.HqPurchasedMounts[Entity.Mounts.MountIDEnum.Plane] = plane;
            // The state change comes before the attach, camera and screen signals go out.
            plane.StateManager.ChangeState(Entity.Mounts.MountStateEnum.Interpolating);
            mountSignals.OnAttachCurrentPlayerMount.Dispatch(plane);
            cameraSignals.SwitchToPlaneCamera.Dispatch();
            screenSignals.Open.Dispatch(typeof(Views.Screens.PlaneBombScreensView));
        }
    }
}
