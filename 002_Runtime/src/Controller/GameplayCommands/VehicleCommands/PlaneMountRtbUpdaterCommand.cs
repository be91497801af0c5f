/*
 * Watches the purchased plane mount on each update and handles its return to base. A ridden plane
 * with no bombs left has its rider detached, and a riderless plane is sent to the airport for
 * repair. When a plane is on the ground near the airport's mount point, the level's start and
 * on-ground commands run, the lobby camera moves in two tweens, and RTBRoutine flies the plane
 * off, resets the airport building and moves a plane to an HQ mount point. _isRTBRoutineRunning
 * blocks updates from the camera move until the fly-off ends.
 */
using System.Linq;
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Entity.Mounts;
using Runtime.Entity.Units;
using Runtime.Extensions;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.AI;
using Cinemachine;
using Runtime.Controller;
using Runtime.Entity;
using System.Collections;
using System.Collections.Generic;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Utility;
using Runtime.View;

namespace Runtime.Controller.GameplayCommands.VehicleCommands
{
    public class PlaneMountRtbUpdaterCommand: BaseUpdaterCommand
    {
        [Inject]
        private MountSignals mountSignals { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private ModelSignals modelSignals { get; set; }
        [Inject]
        private CameraSignals cameraSignals { get; set; }
        [Inject]
        private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        [Inject]
        private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }

        /// <summary>
        /// Found once in OnInit; the distance check, ReturnToBase and the fly-off callback all use
        /// it without looking it up again.
        /// </summary>
        private AirportHqBuildingMono _airportHqBuildingMono;
        /// <summary>
        /// Set in the fly-off callback from OnTargetAllMountRtb and read by the inner tween
        /// callbacks that finish that plane.
        /// </summary>
        private PlaneMount                   _plane;
        /// <summary>
        /// True from the start of the lobby camera tweens until the end of the plane's 19-second
        /// fly-off, so OnUpdate does nothing meanwhile.
        /// </summary>
        private bool                         _isRTBRoutineRunning;

        protected override void OnUpdate()
        {
            if (_isRTBRoutineRunning) return;
            var purchasedMounts = runtimeHqModel.HqPurchasedMounts;
            var planeMount = (PlaneMount) null;
            var planeMountOnGround = false;

            // With several plane mounts the last one enumerated is handled, while
            // planeMountOnGround is true if any of them is on the ground; null entries and other
            // mount types are skipped.
            foreach (var pair in purchasedMounts)
            {
                if (pair.Value == null) continue;
                if (pair.Value is not PlaneMount mount) continue;

                planeMount = mount;
                if (planeMount.StateManager.CurrentStateEnum == MountStateEnum.OnGround)
                {
                    planeMountOnGround = true;
                }
            }

            // A plane out with its rider turns back once its bombs are spent: the rider gets off at base. A
            // plane without a rider (back from its run or shot down) returns.
            if (planeMount != null && planeMount.hasDriver && planeMount.bombCount <= 0) mountSignals.DetachCurrentPlayerMount.Dispatch();
            else if (planeMount != null && !planeMount.hasDriver) ReturnToBase(planeMount);
            // A plane just sent back by ReturnToBase still reaches this check in the same update.
            // With no plane, or none on the ground, nothing more happens until a later update.
            if (!planeMountOnGround ||planeMount == null) return;

            // The main player base must be within 2.5 units of the airport's mount point: at 2
            // units the return starts, at 3 units it waits for a later update.
            if (Vector3.Distance(MainPlayerBaseMono._instance.transform.position,
                    _airportHqBuildingMono.mountBehaviorMono.mountPositionMono.transform.position) > 2.5f)
            {
                return;
            }
            // Without plane selection data nothing starts, and the check repeats on each update.
            if (runtimeLevelDataModel.PlaneMountSelectionLevelDatas == null)
                return;

            var startCommands = runtimeLevelDataModel.PlaneMountSelectionLevelDatas
                .startCommandVos;
            var mountOnGroundCommands = runtimeLevelDataModel.PlaneMountSelectionLevelDatas
                .mountOnGroundCommandVos;
            // All start commands run before the on-ground commands, each once per return.
            foreach (var commandVo in startCommands)
            {
                commandVo.executeCommand.Invoke();
            }

            foreach (var commandVo in mountOnGroundCommands)
            {
                commandVo.executeCommand.Invoke();
            }

            // Set before the tweens begin, so updates during the camera move return early and do
            // not run the commands again.
            _isRTBRoutineRunning = true;

            var levelManagement = FindObjectOfType<LevelManagementSceneMono>();
            // Two fixed-update tweens of 1.5 seconds each: the camera moves 7 units forward, is
            // parented to lobbyMoveWithPlayerTransform and moves 30 more, then is unparented,
            // which keeps its world position, before RTBRoutine starts.
            var tweenA = levelManagement.lobbyCameraTransform
                .DOBlendableLocalMoveBy(Vector3.forward * 7.0f, 1.5f)
                .SetEase(Ease.InOutSine)
                .SetUpdate(UpdateType.Fixed)
                .onComplete = (() =>
            {
                levelManagement.lobbyCameraTransform.transform.parent =
                    levelManagement.lobbyMoveWithPlayerTransform;

                var tweenB = levelManagement.lobbyCameraTransform
                    .DOBlendableLocalMoveBy(Vector3.forward * 30.0f, 1.5f)
                    .SetEase(Ease.InOutSine)
                    .SetUpdate(UpdateType.Fixed)
                    .onComplete = (() =>
                {
                    levelManagement.lobbyCameraTransform.transform.parent = null;
                    StartCoroutine(RTBRoutine());
                });
            });
        }

        private IEnumerator RTBRoutine()
        {
            var hqBuildingVos = runtimeHqModel.AllHqBuildings;
            // Needs the Plane key to still be in the purchased mounts; ReturnToBase removes it.
            var planeMount = (PlaneMount)runtimeHqModel
                .HqPurchasedMounts[MountIDEnum.Plane];
            gameplaySignals.OnDisableObjective.Dispatch();
            runtimeLevelDataModel.AirstrikeState = false;
            var playerLevelTransforms = runtimeLevelDataModel.PlayerLevelTransforms;
            PlayerMono.playerMono.ActivatePlayerParachute(false);
            // The detach listener removes itself on its first call; the attach listener stays
            // until OnRemove.
            mountSignals.OnDetachCurrentPlayerMount.AddListener(OnDetachCurrentPlayerMount);
            mountSignals.OnAttachCurrentPlayerMount.AddListener(OnAttachCurrentPlayerMount);
            PlayerMono.playerMono.transform.parent = null;
            // The exit point is moved up to the sky point before the player is parented to it
            // further down.
            playerLevelTransforms.playerExitPlaneTransform.transform.position =
                playerLevelTransforms.playerExitPlaneSkyTransform.transform.position;
            planeMount.MountStateManager.ChangeState(MountStateEnum.Interpolating);

            modelSignals.OnLevelPurchaseSkinRenderSet.Dispatch(
                (SkinIDEnum)planeMount.MountPropertyVo.skinID, false);

            // Both rotations are taken before any spinning, so each Lerp below blends between the
            // same two values.
            var headBoneRot = PlayerMono.playerMono.headMeshBoneMono.headBone
                .rotation;
            var characterModelRot =
                PlayerMono.playerMono.characterModelMono.transform.rotation;

            const float spinTime = 0.8f;
            var spinCount = 0;

            // spinCount is an int compared with 0.8, so each loop runs once. The first turns the
            // head 10 degrees and uses t = 1 / 0.8 = 1.25, which Lerp clamps to 1, giving the head
            // rotation; the second turns the head 10 more and uses t = 0, giving the model's
            // starting rotation.
            while (spinCount < spinTime)
            {
                spinCount++;
                yield return new WaitForFixedUpdate();
                PlayerMono.playerMono.headMeshBoneMono.headBone.Rotate(0, 10, 0);
                PlayerMono.playerMono.characterModelMono.transform.rotation =
                    Quaternion.Lerp(characterModelRot, headBoneRot,
                        spinCount / spinTime);
            }
            
            spinCount = 0;
            
            while (spinCount < spinTime)
            {
                yield return new WaitForFixedUpdate();
                PlayerMono.playerMono.headMeshBoneMono.headBone.Rotate(0, 10, 0);
                PlayerMono.playerMono.characterModelMono.transform.rotation =
                    Quaternion.Lerp(characterModelRot, headBoneRot,
                        spinCount / spinTime);
                spinCount++;
            }

            PlayerMono.playerMono.animatorMono.SetPlayerAnim(PlayerAnimStateEnum.StopParachute);
            PlayerMono.playerMono.playerAnimatorEndStateMono.ActivateRightWeapon();
            PlayerMono.playerMono.playerAnimatorEndStateMono.ActivateLeftWeapon();
            // Priority 0 lets any live virtual camera with a higher priority take over from the
            // plane's camera.
            planeMount.CameraSmoothFollowMono.GetComponent<CinemachineVirtualCamera
                >().Priority = 0;

            // Kept in a local, which the fly-off callback pushes to its pool; the model field is
            // cleared at the end of that callback.
            var playerMount = runtimeLevelDataModel.PlaneMount;
            
            PlayerMono.playerMono.transform.parent =
                playerLevelTransforms.playerExitPlaneTransform.transform;

            // Once unparented, the local rotate and move below act in world space: the plane turns
            // to 90 degrees of yaw in 0.6 seconds and flies at constant speed to z = 730 over 19
            // seconds.
            planeMount.transform.parent = null;

            PlayerMono.playerMono.interpolationMono.RenewTracking(previousTransformArray:new Transform[]
                {playerLevelTransforms.playerExitPlaneTransform});
            planeMount.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.6f);

            planeMount.playerChoiceInteractionMono.GetComponent<CollisionDetector>().enabled = false;

            var tweenA = planeMount.transform.DOLocalMoveZ(730, 19).SetEase
                (Ease.Linear).onComplete = (() =>
            {
                // The airport object is activated and initialized before it is destroyed, and its
                // record is then marked neither active nor purchased; a missing record is left
                // alone.
                _airportHqBuildingMono.gameObject.SetActive(true);

                modelSignals.OnInitHqBuildingMono.Dispatch(runtimeHqModel.AllHqBuildings.First(vo =>
                    vo.BuildingEnumID == BuildingEnumID.AirportHQ));

                modelSignals.GetBuildingMono
                    .Dispatch(_airportHqBuildingMono,
                        BuildingEnumID.AirportHQ);

                _airportHqBuildingMono.DestroyBuilding();
                _airportHqBuildingMono.RemoveReferences();

                var hqBuildingVo = hqBuildingVos.FirstOrDefault(vo =>
                    vo.BuildingEnumID == _airportHqBuildingMono.buildingEnumID);

                if (hqBuildingVo != null)
                {
                    hqBuildingVo.IsActiveState = false;
                    hqBuildingVo.IsPurchasedState = false;
                }

                gameplaySignals.OnFocusNextBuilding.Dispatch();
                playerMount.MountPoolMono.Push();

                cameraSignals.OnResetInitialCameraRot.Dispatch(0.2f);
                // The plane from this signal moves to the mount point of the HQ mount that
                // OnGetNearHqMount returns, over 9.8 seconds after a 0.8-second delay; at the end
                // it is set to TakingDown, its mount is activated again by id, and it is pushed
                // back to its pool.
                _plane =  (PlaneMount)cameraSignals.OnTargetAllMountRtb.Invoke();
                _plane.transform.DOMove(mountSignals.OnGetNearHqMount.Invoke().mountBehaviorMono.mountPositionMono.transform.position,
                    9.8f).SetEase(Ease.InOutSine).SetDelay(0.8f).OnComplete(()=>
                {
                    modelSignals.OnActivatePurchasedMount.Dispatch(_plane.MountPropertyVo.mountEnumID);
                    _plane.MountPoolMono.Push();
                }).OnStepComplete(() =>
                {
                    _plane.MountStateManager.ChangeState(MountStateEnum.TakingDown);
                });

                gameplaySignals.OnIsPlaneRtbFalse.Dispatch();

                runtimeLevelDataModel.PlaneMount = null;
    
                // Clearing the flag only here, after the fly-off, lets OnUpdate look for a
                // grounded plane again.
                _isRTBRoutineRunning = false;
            });
        }

        /// <summary>
        /// The player is on foot with the player camera and the bomb screen closes; the plane goes back to the
        /// airport, which holds it while it repairs and reloads it.
        /// </summary>
        private void ReturnToBase(PlaneMount planeMount)
        {
            // With the Plane entry gone, later updates no longer find this plane, so it is sent
            // back only once.
            runtimeHqModel.HqPurchasedMounts.Remove(MountIDEnum.Plane);
            // A plane shot down let its rider go itself; he rides it no more.
            if (runtimeUnitModel.GetPlayer()?.reference is PlayerSoldier player && player.currentMount == planeMount) player.currentMount = null;
            cameraSignals.SwitchToPlayerCamera.Dispatch();
            screenSignals.DispatchClearPanel(Constants.GameScreens.PlaneBomb);
            runtimeUnitModel.RemoveUnit(planeMount.unitVo);
            modelSignals.OnUnitRemoved.Dispatch(planeMount.unitVo);
            // The airport keeps the plane's unit, marks the plane destroyed and restarts its
            // repair timer from the full repair time.
            var airport = _airportHqBuildingMono.airportHqBuildingVo;
            airport.UnitVos.Add(planeMount.unitVo);
            airport.isPlaneDestroyed = true;
            airport.planeRemainingTimeToRepair = airport.planeRepairTime;
        }

        private void OnDetachCurrentPlayerMount(BaseMount baseMount)
        {
            // Runs once after RTBRoutine starts: sets AirstrikeState true, places the player at
            // the mount's player transform with weapons and decision making enabled, and shuts off
            // the plane's camera, choice collision, canvas, center mesh and radar.
            var detachedPlane = (PlaneMount) baseMount;
            runtimeLevelDataModel.AirstrikeState = true;
            mountSignals.OnDetachCurrentPlayerMount.RemoveListener(OnDetachCurrentPlayerMount);
            PlayerMono.playerMono.transform.position = baseMount.playerMountData.Value.playerTransform.position;
            PlayerMono.playerMono.animatorMono.IsAiming = false;
            PlayerMono.playerMono.transform.parent = null;
            PlayerMono.playerMono.playerWeaponHandlerMono.enabled = true;
            PlayerMono.playerMono.playerDecisionMakerMono.enabled = true;
            PlayerMono.playerMono.playerPrimaryWeaponSwitcherMono.enabled = true;
            
            detachedPlane.CameraSmoothFollowMono.GetComponent<CinemachineVirtualCamera
                >().Priority = 0;
            detachedPlane.playerChoiceInteractionMono.GetComponent<CollisionDetector>().enabled = false;
            detachedPlane.EndChoiceInteractionCanvasVisualHolderChild.OnDisableChild.Invoke();
            detachedPlane.CenterMeshRendererHolderChild.OnDisableChild.Invoke();
            detachedPlane.radarHolderPoolable.poolableEntityMono.DestroyPoolable(0);
        }

        private void OnAttachCurrentPlayerMount(BaseMount baseMount)
        {
            // Every attach records the mount type; only a ship also turns ExplosionState off.
            runtimeHqModel.CurrentPlayerMountType  = baseMount.mountTypeID;
            switch (baseMount.mountTypeID)
            {
                case MountTypeEnum.Ship:
                    runtimeLevelDataModel.ExplosionState = false;
                    break;
            }
        }

        protected override void OnInit()
        {
            _isRTBRoutineRunning = false;
            _airportHqBuildingMono = FindObjectOfType<AirportHqBuildingMono>();
        }

        protected override void OnRemove()
        {
            // Removing a listener that isn't attached is harmless.
            mountSignals.OnDetachCurrentPlayerMount.RemoveListener(OnDetachCurrentPlayerMount);
            mountSignals.OnAttachCurrentPlayerMount.RemoveListener(OnAttachCurrentPlayerMount);
        }
    }
}
