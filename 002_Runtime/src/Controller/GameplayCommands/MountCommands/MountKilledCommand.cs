using System.Linq;
using Runtime.Entity.Interaction;
using Runtime.Managers;
using Runtime.Entity.Mounts;
using Runtime.Entity.Units;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Signals;
using Cinemachine;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using MVC.Base.Runtime.Concrete.Controller;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Runs when a rideable mount dies: plays its destroy effect, sets its rider on foot, frees the
    /// mount building to sell again, then ends the level only if no mount in the Barn is still usable.
    /// </summary>
    public class MountKilledCommand : MVCCommand
    {
        [Inject] private BaseMount baseMount { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            // The plane is not the mount building's; its death is PlaneMountKilledCommand's.
            if (baseMount is PlaneMount) return;
            var baseMountDestroyEffect = baseMount.BaseMountDestroyEffect;
            var instance = Object.Instantiate(baseMountDestroyEffect, baseMount.transform.position,
                baseMountDestroyEffect.transform.rotation);
            // The effect instance is destroyed after one main duration of its particle system, so
            // looping effects are cut off at that point.
            Object.Destroy(instance.gameObject, instance.main.duration);

            if (baseMount.hasDriver) mountSignals.DetachCurrentPlayerMount.Dispatch();
            runtimeUnitModel.RemoveUnit(baseMount.unitVo);
            baseMount.ReturnToTheMemoryPool();
            var mountBuildingVo = (MountBuildingVo)runtimeHqModel.GetBuildingByType(BuildingType.MOUNT_BUILDING);
            mountBuildingVo.isMountPresent = false;
            mountBuildingVo.lastMountKilledCombatRound = runtimeLevelDataModel.runtimeLevelDataVo.combatCount;
            modelSignals.OnHqBuildingUpdated.Dispatch(mountBuildingVo);

            // Any false in the mount building's status means another mount remains usable, so the
            // level continues and no fail reason is recorded.
            if (MountManager.Instance.GetMountsStatus(runtimeHqModel,
                    runtimeHqModel.AllHqBuildings.Where(vo => vo.buildingType == BuildingType.MOUNT_BUILDING).FirstOrDefault()).Contains(false))
                return;

            // FailReason is set before LevelFail is dispatched so listeners of the loss can read
            // why the level failed.
            runtimeLevelDataModel.FailReason = FailReason.HorseDied;
            levelSignals.LevelFail.Dispatch();
        }
    }
}
