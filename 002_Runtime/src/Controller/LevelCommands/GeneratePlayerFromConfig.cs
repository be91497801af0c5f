/*
 * Sets up the player and HQ side of a level. Execute picks the level config for the player's level
 * index, ensures a player unit exists, and dispatches OnUnitsLoaded with every unit. It then fills
 * each non-TEST HQ from GameData.LevelRuntimeConfig, registers buildings the player can upgrade or
 * buy, and flags listed unit placements for Collect. It finishes by dispatching
 * OnLevelConfigLoaded with the level config.
 */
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
				// With ?. the length check is false when sectionStartPositions is null, so in that
				// case the player keeps its template position.
				if (levelConfig.sectionStartPositions?.Length > 0) player.cachedPosition = levelConfig.sectionStartPositions[0];
				runtimeUnitModel.AddUnit(player);
			}
			modelSignals.OnUnitsLoaded.Dispatch(runtimeUnitModel.AllUnits);

			var levelVo = GameData.LevelRuntimeConfig;
			var hqKeys = runtimeHqModel.RuntimeHqData
				.Where(entry => entry.Value.BuildingType != GameConfigs.TEST).Select(entry => entry.Key).ToList();
			for (int i = 0; i < hqKeys.Count; i++)
			{
				// An HQ is filled when the level lists it in HQLevelStates or IsAvailableForPlayer
				// is true, but only the latter also adds it to PlayerData and force-opens its
				// button. A type that meets neither condition has its building unit list emptied.
				if (levelVo.HQLevelStates.Contains(hqKeys[i]) || IsAvailableForPlayer(hqKeys[i]))
				{
					if (IsAvailableForPlayer(hqKeys[i]))
					{
						playerModel.PlayerData.Add(hqKeys[i]);
						UIController.Instance.SetForceOpenedBtn(hqKeys[i]);
					}

					var vo = levelVo.HQBuildingVos.Find(vo => vo.BuildingType == hqKeys[i]);
					for (int j = 0; j < vo.PlacementData.Count; j++)
					{
						Debug.LogError($"placementData developer id : {vo.PlacementData[j].Developer }\n" +
						               $"placementData can open : {vo.PlacementData[j].CanOpen }");
						vo.PlacementData[j].ExecuteCommand[BuildingStates.Collect] = true;
					}
					// Assigns a copy of the configuration's placements, so clearing it later leaves the
					// configuration's placements in place.
					runtimeHqModel.RuntimeHqData[hqKeys[i]].BuildingUnitData = vo.PlacementData.ToList();
				}
				else
				{
					runtimeHqModel.RuntimeHqData[hqKeys[i]].BuildingUnitData.Clear();
				}
			}

			var unitKeys = runtimeUnitModel.RuntimeUnitModel.Keys.ToList();
			for (int j = 0; j < unitKeys.Count; j++)
			{
				// Units not listed in UnitModels are left unchanged here and keep their
				// placements.
				if (levelVo.UnitModels.Contains(unitKeys[j]))
				{
					var placementKeys = runtimeUnitModel.RuntimeUnitModel[unitKeys[j]].RuntimePlacementModel.Keys.ToList();
					for (int i = 0; i < placementKeys.Count; i++)
					{
						runtimeUnitModel.RuntimeUnitModel[unitKeys[j]].RuntimePlacementModel[placementKeys[i]].ExecuteCommand[
							BuildingStates.Idle] = false;
						runtimeUnitModel.RuntimeUnitModel[unitKeys[j]].RuntimePlacementModel[placementKeys[i]].ExecuteCommand[
							BuildingStates.Collect] = true;
					}
				}
			}
			levelSignals.OnLevelConfigLoaded.Dispatch(levelConfig);
		}

		/// <summary>
		/// A new ErrorModel is built on each call, and the building counts as available when it is
		/// either upgradable or purchasable.
		/// </summary>
		private bool IsAvailableForPlayer(BuildingType buildingType)
		{
			ErrorModel errorModel = new ErrorModel();

			return errorModel.IsUpgradableBuilding(buildingType) ||
			       errorModel.IsPurchasableBuilding(buildingType);
		}
	}
}
