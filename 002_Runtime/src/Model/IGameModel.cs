using Runtime.Data.UnityObject;

namespace Runtime.Model
{
 /// <summary>
 /// Shared runtime state; Clear resets it without being a save or load operation.
 /// </summary>
 public interface IGameModel
 {
  RD_GameStatus Status { get; }
  RD_PoolHelper PoolHelper { get; }
  void Clear();
  /// <summary>
  /// Whether the save of that name holds the key.
  /// </summary>
  bool HasSaveData(string saveName, string key);
  Runtime.Enums.GameModes GetRunningGameMode();
  /// <summary>
  /// Stand points of the player's stack, by slot index.
  /// </summary>
  System.Collections.Generic.List<UnityEngine.Transform> StackTransformList { get; }
  /// <summary>
  /// Combat time of the level, the stage in play, and the sequences run when a level or stage is
  /// won or a level is lost.
  /// </summary>
  Runtime.Util.LevelStopwatch LevelStopwatch { get; }
  int CurrentStageOrder { get; }
  int SelectedLevelIndex { get; }
  LevelSuccessStateParams LevelSuccessStateParams { get; }
  Runtime.ControllerCommand.SequenceCommand LevelSuccessSequenceCommand { get; }
  Runtime.ControllerCommand.SequenceCommand LevelFailSequenceCommand { get; }
  Runtime.ControllerCommand.SequenceCommand StageSuccessSequenceCommand { get; }
  bool CanChangeLevel();
  void HandleSecretStageWin();
  int MechanicalGoldAmount { get; }
  int MechanicalGemAmount { get; }
  int MechanicalElBisAmount { get; }
 }
}
