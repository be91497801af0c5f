/*
 * Holds the player's headquarters buildings along with a set of runtime HQ state, and persists
 * only the building list to player prefs under one key. That list is the single store behind the
 * lookups by id and type, the flattened unit list and the level reset. AddBuilding and
 * RemoveBuilding save it after each change. Unit move providers are made on first request and
 * cached per unit. The player HQ config asset is loaded after construction and supplies the
 * placements used for level resets and default offsets.
 */
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Constructable;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
    public class RuntimeHqModel : IRuntimeHqModel, ISaveLoad
    {
        private List<HqBuildingVo> _buildings = new List<HqBuildingVo>();
        private CD_PlayerHqConfig _playerHqConfig;

        public List<HqBuildingVo> AllHqBuildings => _buildings;
        public HeadquartersConfigVo GetConfig => _playerHqConfig.headquartersConfigVo;
        public HqData CurrentHqData { get; } = new HqData();
        public Dictionary<BuildingType, HqRuntimeData> RuntimeHqData { get; } = new Dictionary<BuildingType, HqRuntimeData>();
        public bool BaristaPurchaseSuccessful { get; set; }
        public int LastOpenableUnlockBuildingId { get; set; }

        /// <summary>
        /// Holds one empty inner dictionary for every HqBuildingType value from the start, so
        /// reading any type's entry finds a dictionary.
        /// </summary>
        public Dictionary<Runtime.Model.Runner.HqBuildingType, Dictionary<object, TutorialBuilding>> Buildings { get; } =
            System.Enum.GetValues(typeof(Runtime.Model.Runner.HqBuildingType)).Cast<Runtime.Model.Runner.HqBuildingType>()
                .ToDictionary(type => type, type => new Dictionary<object, TutorialBuilding>());
        public Dictionary<int, List<HqBuildingVo>> HqBuildings { get; } = new Dictionary<int, List<HqBuildingVo>>();
        public int tutorialLevelObjectIndex { get; private set; }
        public bool hasTutorialLingering { get; private set; }

        public void NextTutorialLevelObject() => tutorialLevelObjectIndex++;

        public Dictionary<Runtime.Entity.Mounts.MountIDEnum, Runtime.Entity.Mounts.BaseMount> HqPurchasedMounts { get; } =
            new Dictionary<Runtime.Entity.Mounts.MountIDEnum, Runtime.Entity.Mounts.BaseMount>();
        public Runtime.Entity.Mounts.MountTypeEnum CurrentPlayerMountType { get; set; }

        public void AddTutorialLingering() => hasTutorialLingering = true;

        private readonly Dictionary<Entity.Units.BaseUnitMono, Mechanics.UnitMoveProvider> _unitMoveProviders =
            new Dictionary<Entity.Units.BaseUnitMono, Mechanics.UnitMoveProvider>();

        public bool TryGetUnitMoveProvider(Entity.Units.BaseUnitMono unit, out Mechanics.UnitMoveProvider unitMoveProvider)
        {
            // A null unit yields false without reaching the dictionary. Any other unit gets a
            // provider, so the result is then true.
            unitMoveProvider = unit == null ? null : GetUnitMoveProvider(unit);
            return unitMoveProvider != null;
        }

        public Mechanics.UnitMoveProvider GetUnitMoveProvider(Entity.Units.BaseUnitMono unit)
        {
            // Makes a provider on the first request for a unit and stores it, so later calls for
            // that unit return the same instance.
            if (!_unitMoveProviders.TryGetValue(unit, out var unitMoveProvider))
                _unitMoveProviders[unit] = unitMoveProvider = new Mechanics.UnitMoveProvider(unit);
            return unitMoveProvider;
        }

        /// <summary>
        /// Flattens the units of every building into one new list, in building order.
        /// </summary>
        public List<UnitVo> GetUnitValueList() => _buildings.SelectMany(building => building.UnitVos).ToList();

        public void ActivateTankHqUnit()
        {
            var tankHangar = GetBuildingByType(BuildingType.TANK_HANGAR);
            // Only the first building of this type is flagged. When there is none, nothing
            // changes.
            if (tankHangar != null) tankHangar.buildingStatsVo.shouldBeUnlocked = true;
        }

        public void ResetCustomOverrideBuildingLevels()
        {
            // Placement names are matched against building ids. Each flagged placement sets the
            // matching building back to the level its config gives, and placements with no
            // matching building are skipped.
            foreach (var placement in _playerHqConfig.headquartersConfigVo.buildingPlacements.Where(p => p.resetValuesOnLevelSuccess))
            {
                var hqBuildingVo = GetBuildingById(placement.placementName);
                if (hqBuildingVo != null) hqBuildingVo.buildingStatsVo.buildingLevel = placement.buildingStatsVo.buildingLevel;
            }
        }

        /// <summary>
        /// Built from the config's placements on each call: the local position of each placement, by name.
        /// </summary>
        public Dictionary<string, Vector3> defaultHqBuildingsOffsetFromOrigin =>
            GetConfig.buildingPlacements.ToDictionary(placement => placement.placementName, placement => placement.localPosition);

        public HqBuildingVo GetBuildingById(string id)
        {
            // Returns the first building with that id, or null when none has it.
            return _buildings.FirstOrDefault(vo => vo.id == id);
        }

        /// <summary>
        /// Starts with two entries.
        /// </summary>
        public List<SpecialItemBuildingVo> SpecialItemBuildingVo { get; } =
            new List<SpecialItemBuildingVo> { new SpecialItemBuildingVo(), new SpecialItemBuildingVo() };

        public HqBuildingVo GetBuildingByType(BuildingType buildingType)
        {
            return _buildings.FirstOrDefault(vo => vo.buildingType == buildingType);
        }

        [Inject] private ModelSignals modelSignals { get; set; }

        /// <summary>
        /// Wraps the building list in a serializable class, so the whole list is saved and loaded
        /// as one value under DataKey.BuildingsData.
        /// </summary>
        [System.Serializable]
        private class HqBuildingListVo
        {
            public List<HqBuildingVo> buildings = new List<HqBuildingVo>();
        }

        /// <summary>
        /// Checks only that the key exists, not what it holds.
        /// </summary>
        public bool HasSavedProgress => this.Exists(DataKey.BuildingsData);

        [PostConstruct]
        private void PostConstruct()
        {
            _playerHqConfig = Resources
                .LoadAll<CD_PlayerHqConfig>(DataKey.ResourceConfigBasePath)
                .First();
        }

        public void Save()
        {
            // Writes the full list each time.
            this.SavePlayerPrefs(DataKey.BuildingsData, new HqBuildingListVo { buildings = _buildings });
        }

        public void Load()
        {
            // Fills the same list, so holders of AllHqBuildings see the loaded buildings.
            this.LoadPlayerPrefs(DataKey.BuildingsData, out HqBuildingListVo hqBuildingListVo);
            _buildings.Clear();
            _buildings.AddRange(hqBuildingListVo.buildings);
        }

        public void Clear()
        {
            // Empties the list in memory only. The stored list stays until the next Save.
            _buildings.Clear();
        }

        public void AddBuilding(HqBuildingVo hqBuildingVo)
        {
            // Data that fails HasValidData is dropped without a save.
            if (!hqBuildingVo.HasValidData()) return;
            var existingBuilding = _buildings.FirstOrDefault(vo => vo.id == hqBuildingVo.id);
            // Ids stay unique in the list: a building whose id is already present is ignored and
            // nothing is saved.
            if (existingBuilding is not null) return;
            _buildings.Add(hqBuildingVo);
            Save();
        }

        public void RemoveBuilding(HqBuildingVo hqBuildingVo)
        {
            if (hqBuildingVo is null) return;
            // Matching is by id, so a different object with the same id removes the stored one. An
            // unknown id changes nothing and skips the save.
            var existingBuilding = _buildings.FirstOrDefault(vo => vo.id == hqBuildingVo.id);
            if (existingBuilding is null) return;
            _buildings.Remove(existingBuilding);
            Save();
        }
    }
}
