using Runtime.Data.ValueObject.Wrapper;

namespace Runtime.Model.Level
{
 /// <summary>
 /// Progress of the level in play, including the dog tags left on the ground, persisted through
 /// ISaveLoad.
 /// </summary>
 public interface IRuntimeLevelDataModel : ISaveLoad
 {
  RuntimeLevelDataVo runtimeLevelDataVo { get; }
  GroundedDogTagsVo groundedDogTags { get; }
  int CurrentLevel { get; set; }
  int CurrentSaveSequence { get; }
  int BigIceCreamStandCount { get; set; }
  bool IsGameSceneLoaded { get; set; }
  LevelData levelData { get; }
  Runtime.Enums.FailReason FailReason { get; set; }
  /// <summary>
  /// The plane return: whether air strikes and explosions are on, the player's plane, the
  /// level's plane-selection steps and the transforms the player leaves the plane at.
  /// </summary>
  bool AirstrikeState { get; set; }
  bool ExplosionState { get; set; }
  Runtime.Entity.Mounts.PlaneMount PlaneMount { get; set; }
  Runtime.Entity.Mounts.PlaneMountSelectionLevelData PlaneMountSelectionLevelDatas { get; }
  Runtime.Entity.Mounts.PlayerLevelTransforms PlayerLevelTransforms { get; }
 } 
}
