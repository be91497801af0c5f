using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Model.Constructable;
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
  /// <summary>
  /// The special strikes the player holds: slot 0 is the plane, slot 1 the nuke.
  /// </summary>
  List<SpecialItemBuildingVo> SpecialItemBuildingVo { get; }

  HqData CurrentHqData { get; }
  /// <summary>
  /// Placements held by each HQ building type.
  /// </summary>
  Dictionary<BuildingType, HqRuntimeData> RuntimeHqData { get; }
  bool BaristaPurchaseSuccessful { get; set; }
  /// <summary>
  /// Puts the buildings whose placement resets on level success back to their configured level.
  /// </summary>
  void ResetCustomOverrideBuildingLevels();
  /// <summary>
  /// Index in AllHqBuildings of the last building whose upgrade slot may open.
  /// </summary>
  int LastOpenableUnlockBuildingId { get; set; }
  /// <summary>
  /// Unlocks the tank hangar, once the tank stack is open.
  /// </summary>
  void ActivateTankHqUnit();
  /// <summary>
  /// The units held by the HQ buildings.
  /// </summary>
  List<UnitVo> GetUnitValueList();
  /// <summary>
  /// The mover of a unit, made on first use; false for no unit.
  /// </summary>
  bool TryGetUnitMoveProvider(Runtime.Entity.Units.BaseUnitMono unit, out Runtime.Model.Mechanics.UnitMoveProvider unitMoveProvider);
  Runtime.Model.Mechanics.UnitMoveProvider GetUnitMoveProvider(Runtime.Entity.Units.BaseUnitMono unit);
  /// <summary>
  /// The first-tent tutorial's view of the HQ: buildings by kind and key, building lists by HQ
  /// level, and its steps.
  /// </summary>
  Dictionary<Runtime.Model.Runner.HqBuildingType, Dictionary<object, TutorialBuilding>> Buildings { get; }
  Dictionary<int, List<HqBuildingVo>> HqBuildings { get; }
  void NextTutorialLevelObject();
  /// <summary>
  /// Mounts bought at the HQ, and the kind of mount the player is on.
  /// </summary>
  Dictionary<Runtime.Entity.Mounts.MountIDEnum, Runtime.Entity.Mounts.BaseMount> HqPurchasedMounts { get; }
  Runtime.Entity.Mounts.MountTypeEnum CurrentPlayerMountType { get; set; }
  void AddTutorialLingering();
 }
}
