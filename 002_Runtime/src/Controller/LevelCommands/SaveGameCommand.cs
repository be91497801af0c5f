/*
 * Gathers game progress when the command runs. First, eight of the injected models that implement
 * ISaveLoad save their own state. Then player data, unit stacks, building stacks and level
 * sequence and timer data are copied into a new SaveGameModel, which goes to SaveGameSaveSystem.
 * Headquarters buildings are passed separately to HqSaveSystem and are not put into that snapshot.
 */
using DataModel;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	public class SaveGameCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
	{
		[Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
		[Inject] private IRuntimeHqModel        runtimeHqModel        { get; set; }
		[Inject] private IRuntimeBuildingModel  runtimeBuildingModel  { get; set; }
		[Inject] private IUnitStackModel        unitStackModel        { get; set; }
		[Inject] private IPlayerModel           playerModel           { get; set; }
		[Inject] private IGameModel             gameModel             { get; set; }
		[Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
		[Inject] private IAnalyticsModel        analyticsModel        { get; set; }
		[Inject] private IBuildingUnlockHistoryModel buildingUnlockHistoryModel { get; set; }
		public override void Execute()
		{
			// Each model keeps its own part of the progress.
			foreach (var model in new ISaveLoad[] { runtimeUnitModel, runtimeHqModel, runtimeBuildingModel, unitStackModel, playerModel, runtimeLevelDataModel, analyticsModel, buildingUnlockHistoryModel })
				model.Save();

			// The snapshot is stamped with Application.version, Unity's app version string.
			var saveGameModel = new SaveGameModel()
			{
				Version = Application.version,
			};
			//PLAYER
			var playerData = new PlayerData();
			// New PlayerData and RuntimePlayerData objects receive the values produced by the
			// player model through Update before being attached to the snapshot.
			playerData.Update(playerModel.PlayerData.UpdateValues());
			saveGameModel.PlayerData                = playerData;
			var runtimePlayerData = new RuntimePlayerData();	
			runtimePlayerData.Update(playerModel.RuntimeData.UpdateValues());
			saveGameModel.RuntimePlayerData            = runtimePlayerData;
			
			//STACKS
			var unitSaveData = new MechanicSaveData();
			// Only the Value of each pair from GetAllUnits is stored, and its key is dropped.
			foreach (var stack in unitStackModel.GetAllUnits())
			{
				unitSaveData.MechanicGroupItems.Add(stack.Value);
			}
			saveGameModel.UnitSaveData = unitSaveData;
			

			
			// Building stacks go into their own MechanicSaveData, separate from the unit stacks
			// above.
			var buildingUnitSaveData = new MechanicSaveData();
			foreach (var stack in unitStackModel.BuildingStacks)
			{
				buildingUnitSaveData.MechanicGroupItems.Add(stack.Value);
			}
			saveGameModel.BuildingUnitSaveData = buildingUnitSaveData;
			// This call takes all headquarters buildings directly, outside saveGameModel.
			HqSaveSystem.SaveHqData(runtimeHqModel.AllHqBuildings);


			//LEVEL
			saveGameModel.SaveSequence  = runtimeLevelDataModel.CurrentSaveSequence;
			// Timer data comes from the analytics model, not from the level model.
			saveGameModel.SaveTimerData = analyticsModel.AllLevelsTimerModel;

			// Runs last, after every field of saveGameModel has been set.
			SaveGameSaveSystem.SaveGameData(saveGameModel);
		}
	}
}
