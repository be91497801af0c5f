using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model;
using Runtime.Model.Headquarters;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
	/// <summary>
	/// Command that sends one unit to the ammunition building; the unit itself is injected, so each
	/// dispatch must bind a UnitVo before executing.
	/// </summary>
	public class MoveUnitToAmmoBuildingCommand : MVCCommand
	{
		[Inject]
		private UnitVo unitVo { get; set; }

		[Inject]
		private IRuntimeHqModel runtimeHqModel { get; set; }

		/// <summary>
		/// Update provider is injected here alongside the model and signal sets.
		/// </summary>
		[Inject]
		private IUpdateProvider updateProvider { get; set; }

		[Inject]
		private ModelSignals modelSignals { get; set; }

		[Inject]
		private IGameModel gameModel { get; set; }

		[Inject]
		private GameplaySignals gameplaySignals { get; set; }

		public override void Execute()
		{
			var ammoBuilding = runtimeHqModel.GetBuildingByType(Enums.BuildingType.AMMO_BUILDING)?.Mono;
			if (ammoBuilding && unitVo.reference is Entity.Units.FootSolider footSolider) footSolider.MoveTo(ammoBuilding.transform.position);
		}
	}
}
