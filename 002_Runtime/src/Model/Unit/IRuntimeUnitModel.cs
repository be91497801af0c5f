using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Model.Constructable;
using Runtime.Enums;

namespace Runtime.Model.Unit
{
 /// <summary>
 /// GetPlayer returns the player's unit from the same set as AllUnits.
 /// </summary>
 public interface IRuntimeUnitModel : ISaveLoad
 {
  List<UnitVo> AllUnits { get; }

  UnitVo GetPlayer();
  void AddUnit(UnitVo unitVo);
  void RemoveUnit(UnitVo unitVo);
  UnitVo FindUnitById(string id);
  PlayerState PlayerState { get; set; }
  RuntimeUnitData runtimeUnitData { get; }
  /// <summary>
  /// Enemy spawners' runtime placements, keyed by spawner index.
  /// </summary>
  Dictionary<int, EnemyRuntimeModel> RuntimeUnitModel { get; }
 }
}
