/*
 * Repositions a single injected unit rather than all stacks, by calling MoveToStandPoint on it
 * once.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
	public class MoveUnitToCorrectStackPositionCommand : MVCCommand
	{
		[Inject]
		private UnitVo unitVo { get; set; }
		[Inject]
		private IUnitStackModel unitStackModel { get; set; }
		[Inject]
		private IRuntimeHqModel runtimeHqModel { get; set; }

		public override void Execute()
		{
			// Both models go along so the unit can find its own stand point from the stack and HQ
			// state.
			unitVo.MoveToStandPoint(unitStackModel, runtimeHqModel);
		}
	}
}
