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

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Command run through the MVC base; its dependencies come only through the injected properties
    /// below, not through a constructor.
    /// </summary>
    public class AttachAircraftMountToPlayerCommand:MVCCommand
    {
        /// <summary>
        /// Injected properties are assigned by the container, so they are only usable once the
        /// command runs, not while it is being constructed.
        /// </summary>
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        /// <summary>
        /// Written with its full namespace so it is never confused with another ScreenSignals type.
        /// </summary>
        [Inject] private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        
        public override void Execute()
        {
            // The player boards the plane, the camera follows it and the bomb screen opens.
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            var plane = runtimeUnitModel.AllUnits.Select(unit => unit.reference).OfType<Entity.Mounts.PlaneMount>().FirstOrDefault();
            if (player == null || plane == null) return;
            plane.AttachDriver(player);
            mountSignals.OnAttachCurrentPlayerMount.Dispatch(plane);
            cameraSignals.SwitchToPlaneCamera.Dispatch();
            screenSignals.Open.Dispatch(typeof(Views.Screens.PlaneBombScreensView));
        }
    }
}
