using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
	/// <summary>
	/// Command that returns a single unit to its stack position; the injected UnitVo picks which
	/// unit.
	/// </summary>
	public class MoveUnitToCorrectStackPositionCommand : MVCCommand
	{
		[Inject]
		private UnitVo unitVo { get; set; }
	}
}
