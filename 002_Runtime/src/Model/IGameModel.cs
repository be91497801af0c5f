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
 }
}
