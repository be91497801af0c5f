using System;
using System.Collections.Generic;
using Runtime.Enums;
using Runtime.Model.Constructable;

namespace Runtime.Data
{
    /// <summary>
    /// The level layouts: the one in play and all of them by level index.
    /// </summary>
    public static class GameData
    {
        public static LevelRuntimeConfig LevelRuntimeConfig = new LevelRuntimeConfig();
        public static List<LevelRuntimeConfig> LevelVo = new List<LevelRuntimeConfig>();
    }

    public static class GameConfigs
    {
        /// <summary>
        /// Building type of the test HQ, which is never loaded for the player.
        /// </summary>
        public const BuildingType TEST = BuildingType.NONE;
    }

    [Serializable]
    public class LevelRuntimeConfig
    {
        public List<BuildingType> HQLevelStates = new List<BuildingType>();
        public List<HqBuildingPlacements> HQBuildingVos = new List<HqBuildingPlacements>();
        public List<int> UnitModels = new List<int>();
        public List<EnemySpawnerData> EnemySpawnerData = new List<EnemySpawnerData>();
    }

    [Serializable]
    public class HqBuildingPlacements
    {
        public BuildingType BuildingType;
        public List<PlacementData> PlacementData = new List<PlacementData>();
    }

    [Serializable]
    public class EnemySpawnerData
    {
        public PoolKey enemyType;
        public List<PlacementData> placements = new List<PlacementData>();
    }
}
