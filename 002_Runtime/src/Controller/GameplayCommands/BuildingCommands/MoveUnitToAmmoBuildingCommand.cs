using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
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

		/// <summary>
		/// A soldier that joins its stack while the building holds a batch goes to fetch one: his
		/// stack leaves him to it, and he grabs the batch on arrival if it is still there.
		/// </summary>
		public override void Execute()
		{
			var ammoBuilding = runtimeHqModel.GetBuildingByType(Enums.BuildingType.AMMO_BUILDING) as AmmoBuildingVo;
			if (ammoBuilding == null || !ammoBuilding.Mono || ammoBuilding.buildingAmmoCount < ammoBuilding.batchValue
			    || !(unitVo.reference is FootSoldier footSoldier)) return;
			unitVo.UnitState = Model.Runner.UnitState.Busy;
			footSoldier.MoveTo(ammoBuilding.Mono.transform.position);
			updateProvider.StartCoroutine(GrabAmmoOnArrival(ammoBuilding, footSoldier));
		}

		private System.Collections.IEnumerator GrabAmmoOnArrival(AmmoBuildingVo ammoBuilding, FootSoldier footSoldier)
		{
			while (footSoldier && !footSoldier.isArrivedToDestination) yield return null;
			unitVo.UnitState = Model.Runner.UnitState.Free;
			if (ammoBuilding.buildingAmmoCount < ammoBuilding.batchValue) yield break;
			ammoBuilding.buildingAmmoCount -= ammoBuilding.batchValue;
			ammoBuilding.Mono.OnUnitVoUpdated();
			gameplaySignals.OnUnitGrabbedAmmo.Dispatch(unitVo);
		}
	}
}
