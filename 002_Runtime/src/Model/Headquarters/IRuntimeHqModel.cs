using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
 /// <summary>
 /// Runtime list of headquarters buildings, persisted through ISaveLoad.
 /// </summary>
 public interface IRuntimeHqModel : ISaveLoad
 {
  void AddBuilding(HqBuildingVo hqBuildingVo);
  void RemoveBuilding(HqBuildingVo hqBuildingVo);

  List<HqBuildingVo> AllHqBuildings { get; }
  HeadquartersConfigVo GetConfig { get; }
  
  /// <summary>
  /// Default placement of each building relative to the headquarters origin, keyed by a string.
  /// </summary>
  Dictionary<string,Vector3> defaultHqBuildingsOffsetFromOrigin { get; }
  HqBuildingVo GetBuildingById(string id);
  /// <summary>
  /// Finds a building by its type, so each type is expected to resolve to one building.
  /// </summary>
  HqBuildingVo GetBuildingByType(BuildingType buildingType);
 }
}
