using System.Collections.Generic;
using Runtime.Model.Constructable;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	/// <summary>
	/// Adds enemy placements from the given level onto the current unit map; existing entries are
	/// extended, not replaced.
	/// </summary>
	public  class GenerateEnemyDataFromConfig : 
		MVC.Base.Runtime.Concrete.Controller.MVCCommand<Runtime.Data.ValueObject.LevelVo>
	{
		[Inject]
		private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }

		[Inject]
		private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
		[Inject]
		private Model.Level.IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

		public override void Execute(Runtime.Data.ValueObject.LevelVo levelVo)
		{
			for (int i = 0; i < levelVo.EnemySpawnerData.Count; i++)
			{
				// If no entity matches the spawner's enemy type, enemy is null and building a new
				// model throws.
				var enemy = entityDataModel.GetDataFor(levelVo.EnemySpawnerData[i].enemyType);
				for (int j = 0; j < levelVo.EnemySpawnerData[i].placements.Count; j++)
				{
					var placementData = levelVo.EnemySpawnerData[i].placements[j];
					// A placement that can open is skipped when its lock list holds the pair
					// (current level, spawner index).
					if (placementData.CanOpen &&
					    placementData.LevelsToLock
						    .Contains(new System.Tuple<int, int>(runtimeLevelDataModel.CurrentLevel, i)))
						continue;
					placementData.ExecuteCommand[BuildingStates.Collect] = true;
					if (runtimeUnitModel.RuntimeUnitModel.ContainsKey(i))
					{
							// Add throws if placement j already exists under spawner i, so the
							// unit map must not already hold these placements, e.g. from running
							// the command twice.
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
