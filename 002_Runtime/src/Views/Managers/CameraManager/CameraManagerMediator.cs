/*
 * Bridges level and camera signals to CameraManagerView. Incoming camera signals call view methods
 * directly, and the view's two pan events are dispatched back out as camera signals. At
 * registration, and again at every level start, the player cameras are aimed at the player unit if
 * it is in the scene.
 */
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
        /// Partial class; UpdatePlayerCameraTargets below points the player cameras at the player
        /// unit.
        /// </summary>
        [Inject] private CameraManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }

        private void OnLevelStart()
        {
            // At level start, the plane camera and both intro cameras stop looking at anything
            // before the player cameras are retargeted.
            view.SetLookAtTarget(CameraKey.PLANE_CAMERA, null);
            view.SetLookAtTarget(CameraKey.IntroCamera, null);
            view.SetLookAtTarget(CameraKey.IntroCameraStart, null);
            UpdatePlayerCameraTargets();
        }

        /// <summary>
        /// Points the cameras that follow the player at the player's unit, once it is in the scene.
        /// </summary>
        private void UpdatePlayerCameraTargets()
        {
            var player = runtimeUnitModel.GetPlayer();
            // Both checks are needed: a player must exist, and its GameObject reference must pass
            // Unity's object test, which also fails for destroyed objects.
            if (player != null && player.gameObjectRef) view.OnPlayerChanged(player.gameObjectRef);
        }

        private void OnPanInOutStarted() => cameraSignals.OnPanInOutStarted.Dispatch();

        private void OnPanInOutFinished() => cameraSignals.OnPanInOutFinished.Dispatch();

        public override void OnRegister()
        {
            // Called before the listeners are added, so a player already in the scene is targeted
            // without waiting for LevelStart.
            UpdatePlayerCameraTargets();
            levelSignals.LevelStart.AddListener(OnLevelStart);
            cameraSignals.PanInOutToObject.AddListener(view.PanInOutToObject);
            cameraSignals.PanToObject.AddListener(view.PanToObject);
            cameraSignals.CutToObject.AddListener(view.CutToObject);
            cameraSignals.SwitchToPlayerCamera.AddListener(view.SwitchToPlayerCamera);
            cameraSignals.SwitchToPlaneCamera.AddListener(view.SwitchToPlaneCamera);
            // These forward the view's pan events to cameraSignals through OnPanInOutStarted and
            // OnPanInOutFinished.
            view.OnPanInOutStarted += OnPanInOutStarted;
            view.OnPanInOutFinished += OnPanInOutFinished;
        }

        public override void OnRemove()
        {
            levelSignals.LevelStart.RemoveListener(OnLevelStart);
            cameraSignals.PanInOutToObject.RemoveListener(view.PanInOutToObject);
            cameraSignals.PanToObject.RemoveListener(view.PanToObject);
            cameraSignals.CutToObject.RemoveListener(view.CutToObject);
            cameraSignals.SwitchToPlayerCamera.RemoveListener(view.SwitchToPlayerCamera);
            cameraSignals.SwitchToPlaneCamera.RemoveListener(view.SwitchToPlaneCamera);
            // Removing the same method group works because delegates compare equal by target and
            // method.
            view.OnPanInOutStarted -= OnPanInOutStarted;
            view.OnPanInOutFinished -= OnPanInOutFinished;
        }
    }
}
