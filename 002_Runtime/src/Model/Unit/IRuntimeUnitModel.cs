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
  /// Airport buildings and the planes they deliver, with the prefabs, settings and level data
  /// the delivery uses.
  /// </summary>
  Runtime.Model.Mount.VoList<Runtime.Data.ValueObject.Wrapper.AirportHqBuildingVo> AirportHqBuildingVo { get; }
  Runtime.Model.Mount.PlaneMountVoList PlaneMountVo { get; }
  Runtime.Model.Mount.UnitMonoRefs UnitMonoRefs { get; }
  Runtime.Model.Mount.UnitConfigs UnitConfigs { get; }
  Runtime.Model.Mount.UnitLevelData RuntimeLevelDataModel { get; }
  /// <summary>
  /// Enemy spawners' runtime placements, keyed by spawner index.
  /// </summary>
  Dictionary<int, EnemyRuntimeModel> RuntimeUnitModel { get; }
 }
}
