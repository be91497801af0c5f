/*
 * Tears down runtime level state: Execute calls DestroyData, which resets shared controllers,
 * disposes each runtime unit and clears each building before emptying their dictionaries, then
 * empties the unit stack, the player's upgrade data and the level data model.
 */
using Runtime.Model.Constructable;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using strange.extensions.command.impl;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	using MVC.Base.Runtime.Abstract.Model;
	using MVC.Base.Runtime.Concrete.Controller;
	using Model.Level;

	public class ClearRunTimeDataModelsCommand : MVCCommand
	{
		[Inject]
		private IRuntimeUnitModel runtimeUnitModel { get; set; }

		[Inject]
		private IObjectPoolModel poolModel { get; set; }

		[Inject]
		private IUnitStackModel unitStackModel { get; set; }

		[Inject]
		private IPlayerModel playerModel { get; set; }
		[Inject]
		private IRuntimeBuildingModel runtimeBuildingModel { get; set; }
		[Inject]
		private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

		public override void Execute()
		{
			DestroyData();
		}
		
		private void DestroyData()
		{
			ResourceAndPoolController.GetInstance.ResetControllers();
			AnimatorController.Instance.DestroySignal();
			// Units are disposed before runtimeUnitModel.Clear below, because after the clear this
			// Values enumeration would be empty.
			foreach (var unit in runtimeUnitModel.RuntimeUnitModel.Values)
			{
				unit.Dispose();
			}

			// NodeSpawnController may have no instance, so Reset runs only when IsNull reports
			// that GetInstance returned one.
			if(!NodeSpawnController.GetInstance.IsNull())
				NodeSpawnController.GetInstance.Reset();

			runtimeUnitModel.Clear();
			Debug.Log("Unit cleared");
			foreach (var building in runtimeBuildingModel.RuntimeBuildingData.Values)
			{
				building.Clear();	
			}
			Debug.Log("Buildings cleared");
			runtimeBuildingModel.RuntimeBuildingData.Clear();
			Debug.Log("Pools cleared");
			unitStackModel.RemoveAllUnits();
			playerModel.UpgradeData.Clear();
			// The null-conditional call skips the reset when no DoozyManager instance exists.
			DoozyManager.GetInstance?.Reset();
			ResourceAndPoolController.GetInstance.ResetControllers();
			runtimeLevelDataModel.Clear();
		}
	}
}
