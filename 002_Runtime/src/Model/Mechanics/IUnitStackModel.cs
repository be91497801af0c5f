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
 }
}
