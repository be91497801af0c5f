using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    /// <summary>
    /// Function that removes an opened drop box from the buildings; false when it was not there.
    /// </summary>
    public class RemoveDropBoxFunction : MVCFunction<bool, BuildingVo>
    {
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }

        public override bool Execute(BuildingVo buildingVo)
        {
            if (!runtimeBuildingModel.AllBuildings.Contains(buildingVo)) return false;
            runtimeBuildingModel.RemoveBuilding(buildingVo);
            return true;
        }
    }
}
