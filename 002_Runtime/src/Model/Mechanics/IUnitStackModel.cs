using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Enums;

namespace Runtime.Model.Mechanics
{
 /// <summary>
 /// Groups units into stacks keyed by a string id.
 /// </summary>
 public interface IUnitStackModel: ISaveLoad
 {
  void AddUnitStack(UnitVo unitVo, string stackId);
  void RemoveAllUnits();
  List<UnitVo> GetAllUnitsIn(string stackId);

  Dictionary<string, List<UnitVo>> GetAllUnits();

  /// <summary>
  /// Rebuilds the stacks from a flat unit list, for example after loading.
  /// </summary>
  void LoadUnits(List<UnitVo> allUnits);
  string FindUnitStack(UnitVo unitVo);
  /// <summary>
  /// Gives the position of a unit within the stack that holds it.
  /// </summary>
  int FindUnitPositionInStack(UnitVo unitVo);
  bool IsLeader(UnitVo unitVo);
  RuntimeUnitStackData runtimeUnitStackData { get; }
  UnitStackVo GetUnitStackForUnit(UnitVo unitVo);
  /// <summary>
  /// Gives the mover the next slot of the stack.
  /// </summary>
  void AddUnitToStack(UnitMoveProvider unitMoveProvider, out PseudoStackSlot pseudoStackSlot);
  /// <summary>
  /// A unit in a stack stands in the leader's stack; any other waits in the queue.
  /// </summary>
  UnitStackStateType GetState(UnitVo unitVo);
  /// <summary>
  /// Units stacked at buildings, by building id.
  /// </summary>
  Dictionary<string, List<UnitVo>> BuildingStacks { get; }
  bool IsBuildingStackEmpty();
 }
}
