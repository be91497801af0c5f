using strange.extensions.mediation.impl;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Views.Managers.CameraManager
{
    public partial class CameraManagerMediator : Mediator
    {
        /// <summary>
        /// Partial class; further members, such as UpdatePlayerCameraTargets, live in another part
        /// of it.
        /// </summary>
        [Inject] private CameraManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }

        /// <summary>
        /// Clears the look-at targets of the plane and intro cameras when a level starts, so they
        /// do not keep aiming at objects from the last level.
        /// </summary>
        private void OnLevelStart()
        {
            view.SetLookAtTarget(CameraKey.PlaneCamera, null);
            view.SetLookAtTarget(CameraKey.IntroCamera, null);
            view.SetLookAtTarget(CameraKey.IntroCameraStart, null);
        }

        public override void OnRegister()
        {
            UpdatePlayerCameraTargets();
            levelSignals.OnLevelStart.AddListener(OnLevelStart);
            cameraSignals.RequestToPanInTo.AddListener(view.PanInOutToObject);
        }

        /// <summary>
        /// Removes exactly the listeners added in OnRegister, so the view gets no signals after the
        /// mediator is removed.
        /// </summary>
        public override void OnRemove()
        {
            levelSignals.OnLevelStart.RemoveListener(OnLevelStart);
            cameraSignals.RequestToPanInTo.RemoveListener(view.PanInOutToObject);
        }
    }
}
