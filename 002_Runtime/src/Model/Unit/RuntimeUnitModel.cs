/*
 * Keeps the player's units in a list and enemy runtime models in a dictionary keyed by int, and
 * saves and loads the unit list under one PlayerPrefs key. AddUnit keeps ids unique, and lookups
 * find a unit by id or by the player pool key from the injected level config model. Load replaces
 * the list with the stored one, and Clear empties both collections and deletes the stored key.
 */
using System;
using System.Collections.Generic;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Model.Constructable;
using Runtime.Model.Level;
using Runtime.Model.Mount;
using UnityEngine;

namespace Runtime.Model.Unit
{
    public class RuntimeUnitModel : IRuntimeUnitModel, ISaveLoad
    {
        /// <summary>
        /// The stored preference key; renaming it makes existing saved units unreachable.
        /// </summary>
        private const string unitDataKey = "runtime_unit_data";
        private readonly List<UnitVo> _units = new List<UnitVo>();
        private readonly Dictionary<int, EnemyRuntimeModel> _enemyRuntimeModels = new Dictionary<int, EnemyRuntimeModel>();

        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }

        [Serializable]
        private class UnitListVo
        {
            public List<UnitVo> units = new List<UnitVo>();
        }

        /// <summary>
        /// Hands out the model's own list, not a copy, so callers that change it change the model.
        /// </summary>
        public List<UnitVo> AllUnits => _units;

        /// <summary>
        /// The unit spawned from the player's pool key; null before it is added.
        /// </summary>
        public UnitVo GetPlayer() => _units.Find(vo => vo.poolKey == levelConfigDataModel.GetPlayerPoolKey());

        public void AddUnit(UnitVo unitVo)
        {
            // Unit ids stay unique: a unit with no id or an id already present is ignored.
            if (!unitVo.IsValid() || FindUnitById(unitVo.id) != null) return;
            _units.Add(unitVo);
        }

        public void RemoveUnit(UnitVo unitVo)
        {
            // Matches by id rather than by reference, so a different object with the same id still
            // removes the stored one.
            _units.RemoveAll(vo => vo.id == unitVo.id);
        }

        public UnitVo FindUnitById(string id) => _units.Find(vo => vo.id == id);

        public PlayerState PlayerState { get; set; }
        public RuntimeUnitData runtimeUnitData { get; } = new RuntimeUnitData();
        public VoList<AirportHqBuildingVo> AirportHqBuildingVo { get; } = new VoList<AirportHqBuildingVo>();
        public PlaneMountVoList PlaneMountVo { get; } = new PlaneMountVoList();
        public UnitMonoRefs UnitMonoRefs { get; } = new UnitMonoRefs();
        public UnitConfigs UnitConfigs { get; } = new UnitConfigs();
        public UnitLevelData RuntimeLevelDataModel { get; } = new UnitLevelData();

        /// <summary>
        /// Explicit, as a member cannot share the class's name.
        /// </summary>
        Dictionary<int, EnemyRuntimeModel> IRuntimeUnitModel.RuntimeUnitModel => _enemyRuntimeModels;

        public bool HasSavedProgress => this.Exists(unitDataKey);

        public void Save()
        {
            // The wrapper holds the live list itself, so whatever _units contains at this moment
            // is written.
            this.SavePlayerPrefs(unitDataKey, new UnitListVo { units = _units });
        }

        public void Load()
        {
            this.LoadPlayerPrefs(unitDataKey, out UnitListVo unitListVo);
            // The list is cleared and refilled rather than replaced, because _units is readonly
            // and AllUnits hands out this same instance. Stored units skip AddUnit's id checks.
            _units.Clear();
            _units.AddRange(unitListVo.units);
        }

        public void Clear()
        {
            _units.Clear();
            _enemyRuntimeModels.Clear();
            // Removes the saved units as well, so a later Load has no stored data under this key.
            PlayerPrefs.DeleteKey(unitDataKey);
        }
    }
}
