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
  int MechanicalGoldAmount { get; }
  int MechanicalGemAmount { get; }
  int MechanicalElBisAmount { get; }
 }
}
