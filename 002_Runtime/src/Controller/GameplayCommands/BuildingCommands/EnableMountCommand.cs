using Runtime.Data.ValueObject;
using Runtime.Signals;
using UnityEngine;
using Object = System.Object;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Enables the mount of the injected mount building.
    /// </summary>
    public class EnableMountCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [UnityEngine.Scripting.Preserve]
        [Inject] private ModelSignals modelSignals { get; set; }

        /// <summary>
        /// Puts the mount of a mount building's new level in place, for sale while no mount of it is out.
        /// </summary>
        public override void Execute()
        {
            if (hqBuildingVo is not Data.ValueObject.Wrapper.MountBuildingVo mountBuildingVo || mountBuildingVo.isMountPresent) return;
            modelSignals.OnHqBuildingUpdated.Dispatch(hqBuildingVo);
        }
    }
}
