/*
 * Maps camera keys to Cinemachine virtual cameras assigned in the inspector and steers them
 * through priority and Follow/LookAt targets. SwitchToCamera raises one mapped camera above all
 * the others so the brain picks it. PanInOutToObject runs a fixed sequence: it switches to the pan
 * camera, targets the object, retargets to the active brain's transform, targets the object again,
 * then hands over to the victory or player camera. The pan events fire inside PanToObject, around
 * its retarget.
 */
using System.Collections.Generic;
using Cinemachine;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Views.Managers.CameraManager
{
    public partial class CameraManagerView : MVCView
    {
        public event UnityAction OnPanInOutStarted;
        public event UnityAction OnPanInOutFinished;

        /// <summary>
        /// Each key these methods use needs an entry; if a key appears twice, List.Find returns the
        /// first one.
        /// </summary>
        public List<CameraMap> cameraMap;

        [System.Serializable]
        public struct CameraMap
        {
            public CinemachineVirtualCamera virtualCamera;
            public CameraKey cameraKey;
        }

        /// <summary>
        /// Set only by OnPlayerChanged; SwitchToPlayerCamera does nothing while it is still null.
        /// </summary>
        private GameObject _currentPlayerRoot;

        public void PanInOutToObject(Transform targetObject)
        {
            SwitchToCamera(CameraKey.PAN_CAMERA);
            CutToObject(targetObject);
            // Index 0 selects the first active Cinemachine brain; its transform becomes the pan
            // camera's target before PanToObject moves it to the object.
            var activeBrain = CinemachineCore.Instance.GetActiveBrain(0);
            SetCameraFollowAndLook(CameraKey.PAN_CAMERA, activeBrain.transform);
            PanToObject(targetObject);
            // Objects on the layer named "Enemy" end on VictoryCamera; every other layer returns
            // to PLAYER_CAMERA.
            SwitchToCamera(targetObject.gameObject.layer == LayerMask.NameToLayer("Enemy") ? CameraKey.VictoryCamera : CameraKey.PLAYER_CAMERA);
        }

        public void OnPlayerChanged(GameObject playerRoot)
        {
            _currentPlayerRoot = playerRoot;
            SetCameraFollowAndLook(CameraKey.PLAYER_CAMERA, playerRoot.transform);
            SetCameraFollowAndLook(CameraKey.LevelComplete, playerRoot.transform);
            // LevelFail only looks at the player, while the two calls above also follow it.
            SetLookAtTarget(CameraKey.LevelFail, playerRoot.transform);
        }

        public void SetLookAtTarget(CameraKey cameraKey, Transform target)
        {
            cameraMap.Find(map => map.cameraKey == cameraKey).virtualCamera.LookAt = target;
        }

        private void SetCameraLookAndFollow(CameraKey cameraKey, Transform target)
        {
            var map = cameraMap.Find(map => map.cameraKey == cameraKey);
            map.virtualCamera.Follow = target;
            map.virtualCamera.LookAt = target;
        }

        private void SetCameraFollowAndLook(CameraKey cameraKey, Transform target)
        {
            var map = cameraMap.Find(map => map.cameraKey == cameraKey);
            map.virtualCamera.Follow = target;
            map.virtualCamera.LookAt = target;
        }


        public void PanToObject(Transform targetObject)
        {
            // Both events fire synchronously in this call, so listeners see started and then
            // finished with only the target change in between.
            OnPanInOutStarted?.Invoke();
            SetCameraFollowAndLook(CameraKey.PAN_CAMERA, targetObject);
            OnPanInOutFinished?.Invoke();
        }

        public void CutToObject(Transform targetObject)
        {
            SetCameraLookAndFollow(CameraKey.PAN_CAMERA, targetObject);
        }

        public void SwitchToPlaneCamera()
        {
            SwitchToCamera(CameraKey.PLANE_CAMERA);
        }

        public void SwitchToPlayerCamera()
        {
            if (_currentPlayerRoot == null)
                return;
            SwitchToCamera(CameraKey.PLAYER_CAMERA);
        }

        public void SwitchToCamera(CameraKey cameraKey)
        {
            foreach (var map in cameraMap)
            {
                // For example, switching to PAN_CAMERA sets its priority to 10 and every other
                // mapped camera to 0. The loop variable is a struct copy, but virtualCamera is a
                // reference, so the change reaches the camera.
                map.virtualCamera.Priority = map.cameraKey == cameraKey ? 10 : 0;
            }
        }
    }
}
