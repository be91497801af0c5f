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
 } 
}
