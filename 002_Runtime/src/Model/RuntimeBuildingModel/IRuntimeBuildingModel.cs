/*
 * Saved runtime buildings: buildings are added and removed, listed together, fetched by id, or
 * read grouped under string keys, plus a tutorial football count.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;

namespace Runtime.Model.RuntimeBuildingModel
{
 public interface IRuntimeBuildingModel : ISaveLoad
 {
  void AddBuilding(BuildingVo buildingVo);
  void RemoveBuilding(BuildingVo buildingVo);

  List<BuildingVo> AllBuildings { get; }
  BuildingVo GetBuildingById(string id);
  Dictionary<string, List<BuildingVo>> RuntimeBuildingData { get; }
  int TutorialFootballNum { get; }
 }
}
