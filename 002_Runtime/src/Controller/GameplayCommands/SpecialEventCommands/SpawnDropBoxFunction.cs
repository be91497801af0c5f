using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.EntityData;
using Runtime.Model.RuntimeBuildingModel;
using UnityEngine;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    /// <summary>
    /// Function that takes a position and count and returns a building value; the current body
    /// returns null for any arguments.
    /// </summary>
    public class SpawnDropBoxFunction : MVCFunction<BuildingVo, Vector3, int>
    {
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }

        public override BuildingVo Execute(Vector3 position, int count)
        {
            return null;
        }
    }
}
