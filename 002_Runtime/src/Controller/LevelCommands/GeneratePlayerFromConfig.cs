using System.Linq;
using Runtime.Data;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Constructable;
using Runtime.Extensions;
using UnityEngine;

namespace Runtime.Controller.LevelCommands 
{
	using MVC.Base.Runtime.Concrete.Controller;
	using Model.Unit;
	/// <summary>
	/// Builds the HQ placements and refreshes unit states from the runtime level configuration.
	/// </summary>
	public class GeneratePlayerFromConfig : MVCCommand
	{
		[Inject]
		private ILevelConfigDataModel levelConfigDataModel { get; set; }
		[Inject]
		private IRuntimeUnitModel runtimeUnitModel { get; set; }
		[Inject]
		private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
		[Inject]
		private Runtime.Model.Player.IPlayerModel playerModel { get; set; }
		[Inject]
		private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
		[Inject]
		private Signals.ModelSignals modelSignals { get; set; }
		[Inject]
		private Signals.LevelSignals levelSignals { get; set; }

		public override void Execute()
		{
			// The player is made from its entity template at the level's first section start, unless the saved game
			// brought one back; the enemies follow from the same level config.
			var levelConfig = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex);
			if (runtimeUnitModel.GetPlayer() == null)
			{
				var player = ((Data.ValueObject.UnitVo)entityDataModel.GetDataFor(levelConfigDataModel.GetPlayerPoolKey())).CloneNewInstance();
				if (levelConfig.sectionStartPositions?.Length > 0) player.cachedPosition = levelConfig.sectionStartPositions[0];
				runtimeUnitModel.AddUnit(player);
			}
			modelSignals.OnUnitsLoaded.Dispatch(runtimeUnitModel.AllUnits);

			var levelVo = GameData.LevelRuntimeConfig;
			var list = runtimeHqModel.RuntimeHqData
				.Where(state => state.Value.BuildingType != GameConfigs.TEST).Select(model => model.Key).ToList();
			for (int i = 0; i < list.Count; i++)
			{
				// An HQ is loaded when the level lists it or the player can upgrade or purchase
				// it.
				if (levelVo.HQLevelStates.Contains(list[i]) || IsAvailableForPlayer(list[i]))
				{
					if (IsAvailableForPlayer(list[i]))
					{
						// No duplicate check here, so a building already in PlayerData is added
						// again each run.
						playerModel.PlayerData.Add(list[i]);
						UIController.Instance.SetForceOpenedBtn(list[i]);
					}

					var vo = levelVo.HQBuildingVos.Find(vo => vo.BuildingType == list[i]);
					for (int j = 0; j < vo.PlacementData.Count; j++)
					{
						Debug.LogError($"placementData developer id : {vo.PlacementData[j].Developer }\n" +
						               $"placementData can open : {vo.PlacementData[j].CanOpen }");
						vo.PlacementData[j].ExecuteCommand[BuildingStates.Collect] = true;
					}
					// Assigns a copy of the configuration's list, so clearing it later leaves the
					// configuration's placements in place.
					runtimeHqModel.RuntimeHqData[list[i]].BuildingUnitData = vo.PlacementData.ToList();
				}
				else
				{
					runtimeHqModel.RuntimeHqData[list[i]].BuildingUnitData.Clear();
				}
			}

			var list2 = runtimeUnitModel.RuntimeUnitModel.Keys.ToList();
			for (int j = 0; j < list2.Count; j++)
			{
				// Unlike the save-reset version, units not listed for the level keep their
				// placements untouched.
				if (levelVo.UnitModels.Contains(list2[j]))
				{
					var list3 = runtimeUnitModel.RuntimeUnitModel[list2[j]].RuntimePlacementModel.Keys.ToList();
					for (int i = 0; i < list3.Count; i++)
					{
						runtimeUnitModel.RuntimeUnitModel[list2[j]].RuntimePlacementModel[list3[i]].ExecuteCommand[
							BuildingStates.Idle] = false;
						runtimeUnitModel.RuntimeUnitModel[list2[j]].RuntimePlacementModel[list3[i]].ExecuteCommand[
							BuildingStates.Collect] = true;
					}
				}
			}
			levelSignals.OnLevelConfigLoaded.Dispatch(levelConfig);
		}

		/// <summary>
		/// True when the building can be upgraded or purchased, using a fresh ErrorModel each call.
		/// </summary>
		private bool IsAvailableForPlayer(BuildingType vo)
		{
			ErrorModel errorModel = new ErrorModel();

			return errorModel.IsUpgradableBuilding(vo) ||
			       errorModel.IsPurchasableBuilding(vo);
		}
	}
}
