/*
 * Spawns and sets up plane mounts when the player reaches an airport HQ building, as a coroutine
 * hosted on the update provider. With no current item requirement, each plane the player carries
 * in the building's plane-mount stack is matched against already spawned plane mount data. A match
 * becomes the building's current plane; otherwise an unspawned entry is claimed and given a new
 * mount controller. With a requirement, every plane mount of the first required plane's type and
 * level gets a mount controller, one at a time, spaced by the delivery interval. The
 * _isSpawnRoutinePlaying flag keeps a second routine from starting while one runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.Base.Runtime.Extensions;
using Runtime.Data.ValueObject;
using Runtime.Entity.Collectables;
using Runtime.Model.Mount;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Entity.Mounts;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Enums;
using UnityEngine;
using Runtime.Entity.Stack;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleAirportPlaneInteractableCommand : BaseOnPlayerInteractableCommand
    {

        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        /// <summary>
        /// Set at the start of SpawnAndSetupPlane and cleared at its end, and OnInteractableEnter
        /// starts nothing while it is true. The no-requirement branch never yields, so that whole
        /// routine runs inside StartCoroutine and the flag is false again when the call returns.
        /// </summary>
        private bool _isSpawnRoutinePlaying = false;

        private IEnumerator SpawnAndSetupPlane(AirportHqBuildingMono airportHqBuildingMono)
        {
            _isSpawnRoutinePlaying = true;
            AirportHqBuildingVo airportHqBuildingVo =
                airportHqBuildingMono.airportHqBuildingVo;

            var itemRequirementVo = airportHqBuildingVo.CurrentItemRequirementVo;
            var planeMount = airportHqBuildingMono.PlaneMount;

            if (itemRequirementVo == null)
            {
                // Nothing is done unless at least one plane mount entry is already spawned, even
                // if the player carries planes.
                bool isPlaneExist = runtimeUnitModel.PlaneMountVo.Exist(x => x.IsSpawned);
                if (isPlaneExist)
                {
                    var collectables = planeMount.AttachedPlayerCollectableStack.Collectables;
                    foreach (var collectable in collectables)
                    {
                        var carriedPlane = (PlaneCollectableMono)collectable;
                        // A carried plane counts as already placed when a spawned entry has the
                        // same plane type and upgrade level. For example, a level 2 plane of a
                        // type that is spawned only at level 1 finds no match and takes the else
                        // branch.
                        var currentPlaneMount = runtimeUnitModel.PlaneMountVo.Get(x =>
                            x.IsSpawned && x.PlaneCollectableVo.PlaneType == carriedPlane.PlaneType &&
                            x.PlaneCollectableVo.PlaneUpgradeLevel == carriedPlane.PlaneLevel);
                        if (currentPlaneMount != null)
                        {
                            airportHqBuildingVo.CurrentPlaneCollectableVo = currentPlaneMount.PlaneCollectableVo;
                        }
                        else
                        {

                            // Claims a free entry by copying the carried plane's type and level
                            // into it and marking it spawned. The next carried plane of the same
                            // type and level then finds it through the lookup above.
                            var planeMountVo = runtimeUnitModel.PlaneMountVo.GetUnSpawnedVo();

                            planeMountVo.PlaneCollectableVo.PlaneType = carriedPlane.PlaneType;
                            planeMountVo.PlaneCollectableVo.PlaneUpgradeLevel = carriedPlane.PlaneLevel;
                            planeMountVo.IsSpawned = true;
                            // The mount controller is cloned from the prefab reference at the
                            // world origin. It is initialised with that prefab's mount configs
                            // before the signal carries the entry out.
                            var mountController = GameObjectFactory.Instantiate<MountController>
                                (runtimeUnitModel.UnitMonoRefs.MountControllerMono, Vector3.zero, Quaternion.identity);
                            mountController.Init(runtimeUnitModel.UnitMonoRefs.MountControllerMono.MountConfigs);
                            planeMountVo.MountController = mountController;
                            gameplaySignals.OnPlaneBuildingInteracted.Dispatch(planeMountVo);
                        }
                    }

                    // Runs after the loop, so the carried planes stay in the stack while they are
                    // being matched.
                    planeMount.AttachedPlayerCollectableStack.ResetAll();
                }
                
            }
            else
            {
                // Only the first required item picks the plane type and level, so ItemVos must
                // hold at least one item.
                var firstPlaneItemVo = itemRequirementVo.ItemVos[0]
                    .To<PlaneCollectableMono>();
                PlaneItemHolderVo planeItemHolderVo = new PlaneItemHolderVo
                {
                    ItemHolderRemote = runtimeUnitModel.RuntimeLevelDataModel.PlaneItemHolderRemoteVo,
                    IProp = new PropData(firstPlaneItemVo.PlaneType, firstPlaneItemVo.PlaneLevel)
                };

                var planeMountVos =
                    runtimeUnitModel.PlaneMountVo.GetList(x =>
                        x.PlaneCollectableVo.PlaneType == planeItemHolderVo.IProp.Type &&
                        x.PlaneCollectableVo.PlaneUpgradeLevel == planeItemHolderVo.IProp.UpgradeLevel);

                foreach (var planeMountVo in planeMountVos)
                {
                    var collectableMono = planeMountVo.CurrentCollectableMono.To<PlaneCollectableMono>();
                    var pointerRemote = itemRequirementVo[x =>
                        (x as PlaneCollectableMono).PlaneType == collectableMono.PlaneType &&
                        (x as PlaneCollectableMono).PlaneLevel == collectableMono.PlaneLevel];

                    // Mounts whose matching requirement entry has no child are skipped. Otherwise
                    // the first child supplies the scale that the new mount controller takes.
                    if (pointerRemote.ChildCount != 0)
                    {
                        Transform scaleHolder = (Transform)pointerRemote.Children[0];
                        var mountController = GameObjectFactory.Instantiate<MountController>
                            (runtimeUnitModel.UnitMonoRefs.MountControllerMono, Vector3.zero, Quaternion.identity);
                        mountController.transform.localScale = scaleHolder.localScale;
                        mountController.Init(runtimeUnitModel.UnitMonoRefs.MountControllerMono.MountConfigs);
                        planeMountVo.MountController = mountController;
                        gameplaySignals.OnPlaneBuildingInteracted.Dispatch(planeMountVo);
                        // Waits the configured delivery interval before removing the plane from
                        // its stack with an animation, so mounts appear one after another rather
                        // than all in the same frame.
                        yield return new WaitForSeconds(runtimeUnitModel.UnitConfigs.DeliverWorldItemInterval);
                        planeMountVo.CurrentCollectableMono.DeductFromStackAnimated();
                        gameplaySignals.OnRemainingDelivery.Dispatch(5f);
                    }
                }

                planeMount.AttachedPlayerCollectableStack.ResetAll();
                yield return null;
            }

            _isSpawnRoutinePlaying = false;
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is AirportHqBuildingMono airportHqBuildingMono &&
                _isSpawnRoutinePlaying == false)
            {
                // The coroutine is hosted on the update provider, since this command has no
                // MonoBehaviour of its own to run it.
                updateProvider.StartCoroutine(SpawnAndSetupPlane(airportHqBuildingMono));
                // The plane zone boards the player on the airport's plane when it is ready.
                if (interactable.interactableType == InteractableType.AIRPORT_ENTER_PLANE) gameplaySignals.OnPlaneUIReadyClick.Dispatch();
            }
        }

    }
}
