/*
 * Serves level settings from a level config asset that is loaded from Resources after
 * construction. It provides levels by index, the configured start indices and a fixed player pool
 * key.
 */
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.Level
{
    public class LevelConfigDataModel : ILevelConfigDataModel
    {
        private CD_LevelConfigData _levelConfigData;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _levelConfigData = Resources
                .LoadAll<CD_LevelConfigData>(DataKey.ResourceConfigBasePath)
                .First();
        }

        public PoolKey GetPlayerPoolKey()
        {
            // The same key is returned whatever the config holds.
            return PoolKey.PlayerPrefab;
        }

        public LevelVo GetLevelCycled(int levelIndex)
        {
            // The index wraps around the level array. With 5 levels, index 7 gives level 2 and
            // index 5 gives level 0. A negative index gives a negative remainder and so an
            // out-of-range index, and an empty array causes a division by zero.
            return _levelConfigData.levels[
                levelIndex % _levelConfigData.levels.Length
            ];
        }

        public int GetOverrideStartSectionIndex()
        {
            return _levelConfigData.startLevelSectionIndex;
        }

        public int GetOverrideLevelIndex()
        {
            return _levelConfigData.startLevelIndex;
        }

        /// <summary>
        /// The game has a single mode.
        /// </summary>
        public int GameMode => 0;

        public Runtime.Data.UI.GameplaySettingsDataSo gameplaySettingsDataSo { get; } = new Runtime.Data.UI.GameplaySettingsDataSo();
        public CD_LevelConfigData levelConfigData => _levelConfigData;

        public int GetOverrideStartRankIndex()
        {
            return _levelConfigData.startRankIndex;
        }
    }
}
