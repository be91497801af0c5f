using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using UnityEngine;
using Runtime.Managers;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Takes no parameter, so which mount it clears is decided from the runtime unit model alone;
    /// the HQ model only gives the mount building, which then sells again.
    /// </summary>
    public class ClearAnyMountIfPresentCommand : MVCCommand
    {
        #region Injected Properties
        
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private Runtime.Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }

        #endregion

        public override void Execute()
        {
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            // The ridden mount, or one a restart left riderless; the mount building then sells again.
            var mount = player?.currentMount
                        ?? runtimeUnitModel.AllUnits.Find(vo => vo.reference is Entity.Mounts.BasePlayerMount)?.reference as Entity.Mounts.BaseMount;
            if (mount == null) return;
            mount.DetachCurrentDriver();
            player.currentMount = null;
            runtimeUnitModel.RemoveUnit(mount.unitVo);
            mount.ReturnToTheMemoryPool();
            if (mount is Entity.Mounts.BasePlayerMount
                && runtimeHqModel.GetBuildingByType(BuildingType.MOUNT_BUILDING) is Data.ValueObject.Wrapper.MountBuildingVo mountBuildingVo)
                mountBuildingVo.isMountPresent = false;
        }
    }
}
