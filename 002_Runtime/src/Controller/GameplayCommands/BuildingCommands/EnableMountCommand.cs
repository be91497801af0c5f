using Runtime.Data.ValueObject;
using Runtime.Signals;
using UnityEngine;
using Object = System.Object;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Holds only injected dependencies; it defines no execute logic of its own.
    /// </summary>
    public class EnableMountCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [UnityEngine.Scripting.Preserve]
        [Inject] private ModelSignals modelSignals { get; set; }
    }
}
