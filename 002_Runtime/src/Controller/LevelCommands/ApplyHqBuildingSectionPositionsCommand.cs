using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Sirenix.OdinInspector;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Puts every HQ building at the transform cached in its value object.
    /// </summary>
    public class ApplyHqBuildingSectionPositionsCommand : MVCCommand
    {
        [Inject] IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            foreach (var hqBuildingVo in runtimeHqModel.AllHqBuildings) hqBuildingVo.ApplyCachedTransformFromVo();
        }
    }
}
