using System.Collections.Generic;
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
    public class RuntimeHqModel : IRuntimeHqModel, ISaveLoad
    {
        private List<HqBuildingVo> _building;
        private CD_PlayerHqConfig _playerHqConfig;

        public List<HqBuildingVo> AllHqBuildings => _building;
        public HeadquartersConfigVo GetConfig { get; }

        /// <summary>
        /// The config's own dictionary is returned, so edits through it change the loaded config.
        /// </summary>
        public Dictionary<string, Vector3> defaultHqBuildingsOffsetFromOrigin =>
            _playerHqConfig.buildingsOffsetFromOrigin;

        public HqBuildingVo GetBuildingById(string id)
        {
            // Null when no building has this id.
            var hqBuildingVo = _building.FirstOrDefault(vo => vo.buildingId == id);
            return hqBuildingVo;
        }

        public HqBuildingVo GetBuildingByType(BuildingType buildingType)
        {
            // When several buildings share a type, only the first in list order is returned.
            var hqBuildingVo = _building.FirstOrDefault(vo => vo.buildingType == buildingType);
            return hqBuildingVo;
        }

        [Inject] private ModelSignals modelSignals { get; set; }

        /// <summary>
        /// Progress counts as saved as soon as the buildings key exists, whatever it holds.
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
        }

        public void Load()
        {
        }

        public void Clear()
        {
            _building.Clear();
        }

        public void AddBuilding(HqBuildingVo hqBuildingVo)
        {
            if (!hqBuildingVo.IsValid()) return;
            // Building ids stay unique: a building whose id is already present is ignored.
            var existBuilding = _building.FirstOrDefault(vo => vo.buildingId == hqBuildingVo.buildingId);
            if (existBuilding is not null) return;
            _building.Add(hqBuildingVo);
            Save();
        }

        public void RemoveBuilding(HqBuildingVo hqBuildingVo)
        {
            if (hqBuildingVo is null) return;
            var existBuilding = _building.FirstOrDefault(vo => vo.buildingId == hqBuildingVo.buildingId);
            if (existBuilding is null) return;
            // Removes the stored instance matched by id, so a different object carrying the same
            // id still works.
            _building.Remove(existBuilding);
            Save();
        }
    }
}
