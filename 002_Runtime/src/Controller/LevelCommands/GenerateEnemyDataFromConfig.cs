/*
 * Builds a level's enemy side from the LevelVo passed to Execute. It first sizes and fills the
 * per-section enemy counts from the level's enemyPlacements. Unless the unit model already holds
 * an enemy, it clones one unit per placement and announces each through OnUnitAdded. It then walks
 * EnemySpawnerData, skipping locked placements and registering the rest in RuntimeUnitModel, keyed
 * by spawner index and placement index.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Constructable;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	public  class GenerateEnemyDataFromConfig : 
		MVC.Base.Runtime.Concrete.Controller.MVCCommand<Runtime.Data.ValueObject.LevelVo>
	{
		[Inject]
		private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }

		[Inject]
		private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
		[Inject]
		private Model.Level.IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

		[Inject]
		private Signals.ModelSignals modelSignals { get; set; }

		public override void Execute(Runtime.Data.ValueObject.LevelVo levelVo)
		{
			// The enemies of the level's placements, each from its entity template, the level's enemy counts per
			// section and the count of the section in play; enemies the saved game brought back are kept instead.
			var placements = levelVo.enemyPlacements ?? new EnemyPlacement[0];
			var levelData = runtimeLevelDataModel.runtimeLevelDataVo;
			// The array length is the largest sectionIndex plus one, or 1 when there are no
			// placements. For example, sections 0, 2 and 2 give length 3 and counts [1, 0, 2], so
			// a currentSectionIndex of 2 gives an enemyUnitCount of 2.
			levelData.enemyCountPerSection = new int[placements.Select(p => p.sectionIndex + 1).DefaultIfEmpty(1).Max()];
			foreach (var placement in placements) levelData.enemyCountPerSection[placement.sectionIndex]++;
			levelData.enemyUnitCount = levelData.enemyCountPerSection[levelData.currentSectionIndex];
			if (!runtimeUnitModel.AllUnits.Exists(unit => unit.faction == Faction.Enemy))
				foreach (var placement in placements)
				{
					var enemy = ((UnitVo)entityDataModel.GetDataFor(placement.enemyPoolKey)).CloneNewInstance();
					enemy.cachedPosition = placement.localPosition;
					enemy.cachedRotation = placement.localRotation;
					enemy.cachedScale = placement.localScale;
					enemy.weaponType = placement.overrideUnitWeapon;
					enemy.unitStatsVo.unitLevel = placement.overrideUnitLevel;
					runtimeUnitModel.AddUnit(enemy);
					modelSignals.OnUnitAdded.Dispatch(enemy);
				}

			for (int i = 0; i < levelVo.EnemySpawnerData.Count; i++)
			{
				var enemy = entityDataModel.GetDataFor(levelVo.EnemySpawnerData[i].enemyType);
				for (int j = 0; j < levelVo.EnemySpawnerData[i].placements.Count; j++)
				{
					var placementData = levelVo.EnemySpawnerData[i].placements[j];
					// A placement is skipped only when it can open and LevelsToLock holds the pair
					// of current level and spawner index. Tuple compares by value, so this new
					// tuple matches an equal stored pair.
					if (placementData.CanOpen &&
					    placementData.LevelsToLock
						    .Contains(new System.Tuple<int, int>(runtimeLevelDataModel.CurrentLevel, i)))
						continue;
					placementData.ExecuteCommand[BuildingStates.Collect] = true;
					if (runtimeUnitModel.RuntimeUnitModel.ContainsKey(i))
					{
							runtimeUnitModel.RuntimeUnitModel[i].RuntimePlacementModel.Add(j, placementData);
					}
					else
					{
						var runtimePlacementModels = new Dictionary<int, PlacementData>()
						{
							{
								j, placementData
							}
						};
						var enemyRuntimeModel =
							new EnemyRuntimeModel(runtimePlacementModels,
								enemy.gameObjectRef);
							runtimeUnitModel.RuntimeUnitModel.Add(i, enemyRuntimeModel);
					}
				}
			}
		}
	}
}
