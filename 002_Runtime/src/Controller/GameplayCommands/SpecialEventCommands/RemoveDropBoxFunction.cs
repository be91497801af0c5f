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
    /// Function that takes a building value and returns a bool; the current body returns false for
    /// every input.
    /// </summary>
    public class RemoveDropBoxFunction : MVCFunction<bool, BuildingVo>
    {
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }

        /// <summary>
        /// The injected building model is not read here.
        /// </summary>
        public override bool Execute(BuildingVo param)
        {
            return false;
        }
    }
}
