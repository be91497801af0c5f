/*
 * Places a unit in the headquarters stack building for its unit type. The first building whose
 * unit type matches is used, and if none matches the command does nothing. Once the stack model
 * takes the unit, the building's count is re-read from the model rather than incremented, its view
 * is told, and the unit walks to its stand point.
 */
using MVC.Base.Runtime.Concrete.Controller;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Model.Unit;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class AddUnitToCorrectStackCommand : MVCCommand
    {
        /// <summary>
        /// The unit joins the stack building that holds its unit type.
        /// </summary>
        [Inject] private UnitVo unitVo { get; set; }
        [Inject] private Model.Mechanics.IUnitStackModel unitStackModel { get; set; }
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            var stackVo = runtimeHqModel.AllHqBuildings.OfType<UnitStackBuildingVo>().FirstOrDefault(vo => vo.unitType == unitVo.unitType);
            if (stackVo == null) return;
            unitStackModel.AddUnitStack(unitVo, stackVo.id);
            stackVo.currentCount = unitStackModel.GetAllUnitsIn(stackVo.id).Count;
            if (stackVo.Mono) stackVo.Mono.OnUnitVoUpdated();
            unitVo.MoveToStandPoint(unitStackModel, runtimeHqModel);
        }
    }
}
