/*
 * Calls MoveToStandPoint on every unit of every stack, passing the stack model and HQ model so
 * each unit can work out where it belongs.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
	public class MoveAllUnitsToCorrectStackPositionCommand : MVCCommand
	{
		[Inject]
		private IUnitStackModel unitStackModel { get; set; }

		[Inject]
		private IRuntimeHqModel runtimeHqModel { get; set; }

		public override void Execute()
		{
			// GetAllUnits yields key/value pairs whose Value holds that stack's units, so both
			// loops are needed to reach each unit.
			foreach (var stack in unitStackModel.GetAllUnits())
				foreach (var unitVo in stack.Value)
					unitVo.MoveToStandPoint(unitStackModel, runtimeHqModel);
		}
	}
}
