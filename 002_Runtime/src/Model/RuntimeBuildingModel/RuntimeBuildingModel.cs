/*
 * Keeps the runtime buildings grouped by the name of their building type and stores them in
 * PlayerPrefs as one flat list. Adding or removing a building updates the groups, saves at once
 * and then dispatches a model signal, so listeners see the stored state. Load rebuilds the groups
 * from the flat list, and Clear empties memory and deletes the stored key. modelSignals is
 * injected and must be present before AddBuilding or RemoveBuilding run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Model.RuntimeBuildingModel
{
    public class RuntimeBuildingModel : IRuntimeBuildingModel, ISaveLoad
    {
        /// <summary>
        /// The stored preference key; renaming it makes existing saved buildings unreachable.
        /// </summary>
        private const string buildingDataKey = "runtime_building_data";

        [Serializable]
        private class BuildingListVo
        {
            public List<BuildingVo> buildings = new List<BuildingVo>();
        }

        /// <summary>
        /// The buildings, grouped by the name of their building type.
        /// </summary>
        public Dictionary<string, List<BuildingVo>> RuntimeBuildingData { get; } = new Dictionary<string, List<BuildingVo>>();

        /// <summary>
        /// Builds a new flattened list on every read, so each id lookup costs a full pass over all
        /// groups.
        /// </summary>
        public List<BuildingVo> AllBuildings => RuntimeBuildingData.Values.SelectMany(buildings => buildings).ToList();

        /// <summary>
        /// The game has no football tutorial.
        /// </summary>
        public int TutorialFootballNum => 0;

        /// <summary>
        /// Returns null when no building has the id; the first match wins.
        /// </summary>
        public BuildingVo GetBuildingById(string id) => AllBuildings.Find(vo => vo.id == id);

        [Inject] private ModelSignals modelSignals { get; set; }

        public void AddBuilding(BuildingVo buildingVo)
        {
            // Building ids stay unique: a building with no id or an id already present is ignored.
            if (string.IsNullOrEmpty(buildingVo.id) || GetBuildingById(buildingVo.id) != null) return;
            var key = buildingVo.buildingType.ToString();
            // A group's list is created when the first building of that type is added.
            if (!RuntimeBuildingData.TryGetValue(key, out var buildings)) RuntimeBuildingData[key] = buildings = new List<BuildingVo>();
            buildings.Add(buildingVo);
            Save();
            modelSignals.OnBuildingAdded.Dispatch(buildingVo);
        }

        public void RemoveBuilding(BuildingVo buildingVo)
        {
            // Matches by id rather than by reference, across every group. A group that empties
            // stays in the dictionary as an empty list. Save and the signal always run, even when
            // nothing matched.
            foreach (var buildings in RuntimeBuildingData.Values) buildings.RemoveAll(vo => vo.id == buildingVo.id);
            Save();
            modelSignals.OnBuildingRemoved.Dispatch(buildingVo);
        }

        public bool HasSavedProgress => this.Exists(buildingDataKey);

        public void Save()
        {
            this.SavePlayerPrefs(buildingDataKey, new BuildingListVo { buildings = AllBuildings });
        }

        public void Load()
        {
            this.LoadPlayerPrefs(buildingDataKey, out BuildingListVo buildingListVo);
            // The in-memory groups are replaced by what was loaded, not merged with it.
            RuntimeBuildingData.Clear();
            // Grouping uses the same ToString key as AddBuilding, so loaded and newly added
            // buildings land in the same groups.
            foreach (var group in buildingListVo.buildings.GroupBy(vo => vo.buildingType.ToString()))
                RuntimeBuildingData[group.Key] = group.ToList();
        }

        public void Clear()
        {
            RuntimeBuildingData.Clear();
            // After this the stored key is gone until the next Save, which AddBuilding and
            // RemoveBuilding also trigger.
            PlayerPrefs.DeleteKey(buildingDataKey);
        }
    }
}
