/*
 * Read-only level configuration: the player's pool key, a level fetched by index, override indices
 * for the start section, level and rank, the game mode, and the settings and level config assets.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;

namespace Runtime.Model.Level
{
 public interface ILevelConfigDataModel
 {
  PoolKey GetPlayerPoolKey();
  LevelVo GetLevelCycled(int levelIndex);
  int GetOverrideStartSectionIndex();
  int GetOverrideLevelIndex();
  int GetOverrideStartRankIndex();
  int GameMode { get; }
  Runtime.Data.UI.GameplaySettingsDataSo gameplaySettingsDataSo { get; }
  Runtime.Data.UnityObject.CD_LevelConfigData levelConfigData { get; }
 }
}
