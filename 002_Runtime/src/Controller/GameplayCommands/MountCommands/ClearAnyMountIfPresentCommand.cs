using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using UnityEngine;
using Runtime.Managers;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Takes no parameter and depends only on the runtime unit model, so which mount it clears is
    /// decided from that model alone.
    /// </summary>
    public class ClearAnyMountIfPresentCommand : MVCCommand
    {
        #region Injected Properties
        
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        #endregion

        public override void Execute()
        {
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            var mount = player?.currentMount;
            if (mount == null) return;
            mount.DetachCurrentDriver();
            player.currentMount = null;
            runtimeUnitModel.RemoveUnit(mount.unitVo);
            mount.ReturnToTheMemoryPool();
        }
    }
}
