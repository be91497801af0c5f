/*
 * Resets runtime state back to level 0. Execute empties each HQ's building unit list, disposes and
 * removes every runtime unit, sets the current level to 0 and asks the UI to refresh its level
 * text. It then rebuilds from GameData.LevelVo: GeneratePlayerFromConfig restores HQ and unit
 * placements, and GenerateEnemyDataFromConfig fills the unit model from the level's enemy
 * spawners. Both generators index LevelVo by CurrentLevel, so it must be set to 0 before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using Runtime.Views.UI.Signals;
using strange.extensions.command.impl;
using UnityEngine;
using Runtime.Data;
using Runtime.Enums;
using Runtime.Views.UI;
using Runtime.Model.Constructable;
using Runtime.Model.Headquarters;
using Runtime.Model.RuntimeBuildingModel;

namespace Runtime.Controller.LevelCommands
{
	using MVC.Base.Runtime.Concrete.Controller;
	using Model.Level;

	[Obsolete]
	public class ClearSaveGameCommand : MVCCommand
	{
		[Inject]
		private IRuntimeUnitModel runtimeUnitModel { get; set; }
		[Inject]
		private IRuntimeHqModel runtimeHqModel { get; set; }
		[Inject]
		private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

		public override void Execute()
		{
			// Keys are copied first so entries can be changed while iterating without altering
			// the dictionary being enumerated.
			var hqKeys = runtimeHqModel.RuntimeHqData.Keys.ToList();
			for (int i = 0; i < hqKeys.Count; i++)
			{
				runtimeHqModel.RuntimeHqData[hqKeys[i]].BuildingUnitData.Clear();
			}

			// Each unit is disposed while its entry is still in the dictionary, and the dictionary
			// is cleared only afterwards.
			var unitKeys = runtimeUnitModel.RuntimeUnitModel.Keys.ToList();
			for (int j = 0; j < unitKeys.Count; j++)
			{
				runtimeUnitModel.RuntimeUnitModel[unitKeys[j]].Dispose();
			}

			runtimeUnitModel.RuntimeUnitModel.Clear();

			runtimeLevelDataModel.CurrentLevel = 0;
			// The null-conditional Invoke skips the refresh when nothing is attached to
			// onUpdateLevelText.
			UISignals.Instance.onUpdateLevelText?.Invoke();
			GeneratePlayerFromConfig();
			GenerateEnemyDataFromConfig();
		}
		
		/// <summary>
		/// The unit model is keyed by spawner index i and each unit's placements by placement index
		/// j, so spawner 2's placement 0 lands at RuntimeUnitModel[2].RuntimePlacementModel[0]. A
		/// spawner without an entry gets a new EnemyRuntimeModel holding its first placement, and
		/// its later placements are added or replaced on following iterations.
		/// </summary>
		private void GenerateEnemyDataFromConfig()
		{
			var levelVos = GameData.LevelVo;
			for (int i = 0; i < levelVos[runtimeLevelDataModel.CurrentLevel].EnemySpawnerData.Count; i++)
			{
				for (int j = 0; j < levelVos[runtimeLevelDataModel.CurrentLevel].EnemySpawnerData[i].placements.Count;
				     j++)
				{
					var placementData = levelVos[runtimeLevelDataModel.CurrentLevel].EnemySpawnerData[i].placements[j];
					placementData.ExecuteCommand[BuildingStates.Collect] = true;
					if (runtimeUnitModel.RuntimeUnitModel.ContainsKey(i))
					{
						if (runtimeUnitModel.RuntimeUnitModel[i].RuntimePlacementModel.ContainsKey(j))
							runtimeUnitModel.RuntimeUnitModel[i].RuntimePlacementModel[j] =
								placementData;
						else
							runtimeUnitModel.RuntimeUnitModel[i].RuntimePlacementModel.Add(j, placementData);
					}
					else
					{
						var runtimePlacementModels = new Dictionary<int, PlacementData>
							{
								{
									j, placementData
								}
							};
						var enemyRuntimeModel =
							new EnemyRuntimeModel(runtimePlacementModels);
						if (runtimeUnitModel.RuntimeUnitModel.ContainsKey(i))
							runtimeUnitModel.RuntimeUnitModel[i] = enemyRuntimeModel;
						else
							runtimeUnitModel.RuntimeUnitModel.Add(i, enemyRuntimeModel);
					}
				}
			}
		}

		/// <summary>
		/// An HQ whose building type is listed in HQLevelStates gets the placements of its matching
		/// HQBuildingVos entry, each flagged for Collect, and other HQs are emptied. Units whose
		/// key is in UnitModels have every placement switched from Idle to Collect, and the others
		/// lose their placements.
		/// </summary>
		private void GeneratePlayerFromConfig()
		{
			var levelVo = GameData.LevelVo[runtimeLevelDataModel.CurrentLevel];
			var hqKeys = runtimeHqModel.RuntimeHqData.Keys.ToList();
			for (int i = 0; i < hqKeys.Count; i++)
			{
				if (levelVo.HQLevelStates.Contains(hqKeys[i]))
				{
					// Find returns null when nothing matches, so each type in HQLevelStates needs
					// an HQBuildingVos entry.
					var vo = levelVo.HQBuildingVos.Find(vo => vo.BuildingType == hqKeys[i]);
					for (int j = 0; j < vo.PlacementData.Count; j++)
					{
						vo.PlacementData[j].ExecuteCommand[BuildingStates.Collect] = true;
					}
					// The HQ takes a copy of the configuration's placements, so the clearing above on a
					// later reset leaves the configuration's placements in place.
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
				else
				{
					runtimeUnitModel.RuntimeUnitModel[unitKeys[j]].RuntimePlacementModel.Clear();
				}
			}
		}
	}
}
