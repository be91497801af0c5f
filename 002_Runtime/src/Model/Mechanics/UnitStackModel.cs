/*
 * Tracks which stack each unit belongs to, as lists of units keyed by stack id, and saves that
 * membership to player prefs as id pairs. Load rebuilds the map by looking up each saved unit id
 * in the injected runtime unit model. AddUnitStack is the one path that puts a unit into a stack,
 * and it keeps the unit's own stackId in step with the map. A separate mover list hands out stable
 * slot indices. BuildingStacks is a further map that this class only reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject;
using Runtime.Extensions;
using UnityEngine;
using Runtime.Enums;

namespace Runtime.Model.Mechanics
{
    public class UnitStackModel : IUnitStackModel, ISaveLoad
    {
        /// <summary>
        /// Ordinal comparison makes stack ids match exactly and case-sensitively.
        /// </summary>
        private readonly Dictionary<string, List<UnitVo>> _stackUnitMap = new(
            StringComparer.Ordinal
        );
        private const string unitStackKey = DataKey.PlayerPrefsSaveSlotKey + DataKey.UnitStackData;
        public bool HasSavedProgress => this.Exists(unitStackKey);

        [Inject] private Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }

        [Serializable]
        private struct UnitStackMap
        {
            public string unitId;
            public string stackId;
        }

        [Serializable]
        private class UnitStackMapListVo
        {
            public List<UnitStackMap> unitStackMaps = new List<UnitStackMap>();
        }

        public void Save()
        {
            // Each unit in each stack becomes one pair, so empty stacks leave nothing in the saved
            // data.
            var unitStackMaps = _stackUnitMap.SelectMany(stack => stack.Value.Select(unitVo => new UnitStackMap { unitId = unitVo.id, stackId = stack.Key }));
            this.SavePlayerPrefs(unitStackKey, new UnitStackMapListVo { unitStackMaps = unitStackMaps.ToList() });
        }

        /// <summary>
        /// Puts the units of the runtime unit model back into their saved stacks, so that model
        /// loads first; a unit it no longer holds is left out.
        /// </summary>
        public void Load()
        {
            this.LoadPlayerPrefs(unitStackKey, out UnitStackMapListVo unitStackMapListVo);
            // The map is cleared before it is refilled, so units added before Load are dropped.
            RemoveAllUnits();
            foreach (var unitStackMap in unitStackMapListVo.unitStackMaps)
            {
                var unitVo = runtimeUnitModel.FindUnitById(unitStackMap.unitId);
                if (unitVo != null) AddUnitStack(unitVo, unitStackMap.stackId);
            }
        }

        public void Clear()
        {
            // Unlike RemoveAllUnits, this also deletes the stored key and writes prefs at once.
            _stackUnitMap.Clear();
            PlayerPrefs.DeleteKey(unitStackKey);
            PlayerPrefs.Save();
        }

        public void AddUnitStack(UnitVo unitVo, string stackId)
        {
            // A unit stands in one stack at a time: it leaves the old one before joining the new.
            var oldStackId = FindUnitStack(unitVo);
            if (oldStackId != null) _stackUnitMap[oldStackId].Remove(unitVo);
            // The unit's stackId must match its stack, because FindUnitStack looks for an entry
            // with the same id and stackId. A null stackId makes the dictionary lookup below throw
            // ArgumentNullException.
            unitVo.stackId = stackId;
            if (!_stackUnitMap.TryGetValue(stackId, out var units)) _stackUnitMap[stackId] = units = new List<UnitVo>();
            units.Add(unitVo);
        }

        public void RemoveAllUnits()
        {
            _stackUnitMap.Clear();
        }

        public Dictionary<string, List<UnitVo>> BuildingStacks { get; } = new();

        /// <summary>
        /// This is also true when there are no stacks at all, since All over an empty set is true.
        /// </summary>
        public bool IsBuildingStackEmpty() => BuildingStacks.Values.All(units => units.Count == 0);

        public List<UnitVo> GetAllUnitsIn(string stackId)
        {
            // Returns a copy, so changing it does not touch the stack. An unknown id gives an
            // empty list.
            return _stackUnitMap.GetValueOrDefault(stackId, new List<UnitVo>()).ToList();
        }

        public Dictionary<string, List<UnitVo>> GetAllUnits()
        {
            // Copies the map and each list, but the units themselves are shared.
            return _stackUnitMap.ToDictionary(x => x.Key, x => x.Value.ToList());
        }

        public void LoadUnits(List<UnitVo> allUnits)
        {
            RemoveAllUnits();
            foreach (var unitVo in allUnits)
            {
                // Each unit goes back into the stack named by its own stackId.
                AddUnitStack(unitVo, unitVo.stackId);
            }
        }

        public string FindUnitStack(UnitVo unitVo)
        {
            // An invalid unit gives null.
            if (!unitVo.IsValid())
                return default;
            // Returns the first stack holding an entry with both the same id and the same stackId.
            // With no match, the default pair's null key is returned.
            return _stackUnitMap.FirstOrDefault(x => x.Value.Any(y => unitVo.id == y.id && unitVo.stackId == y.stackId)).Key;
        }

        public bool IsLeader(UnitVo unitVo) => unitVo.isLeaderEffect;

        public RuntimeUnitStackData runtimeUnitStackData { get; } = new RuntimeUnitStackData();

        /// <summary>
        /// A unit's levels are as many as its health levels.
        /// </summary>
        public UnitStackVo GetUnitStackForUnit(UnitVo unitVo) => new UnitStackVo
        {
            stackId = FindUnitStack(unitVo), LastUnitLevelById = unitVo.unitStatsVo.healthLevels?.Length ?? 0
        };

        private readonly List<UnitMoveProvider> _stackedMovers = new List<UnitMoveProvider>();

        public void AddUnitToStack(UnitMoveProvider unitMoveProvider, out PseudoStackSlot pseudoStackSlot)
        {
            if (!_stackedMovers.Contains(unitMoveProvider)) _stackedMovers.Add(unitMoveProvider);
            // A mover keeps the index it got when it was first added: adding A, then B, then A
            // again gives 0, 1, 0.
            pseudoStackSlot = new PseudoStackSlot { InStackIndex = _stackedMovers.IndexOf(unitMoveProvider) };
        }

        public UnitStackStateType GetState(UnitVo unitVo) =>
            FindUnitStack(unitVo) != null ? UnitStackStateType.InLeaderStack : UnitStackStateType.NotInStack;

        public int FindUnitPositionInStack(UnitVo unitVo)
        {
            var unitStackId = FindUnitStack(unitVo);
            if (string.IsNullOrEmpty(unitStackId))
                return -1;
            var stackUnits = _stackUnitMap.GetValueOrDefault(unitStackId);
            // A missing stack and an empty stack both give -1, and so does a unit that IndexOf
            // cannot find.
            if (stackUnits.IsNullOrEmpty())
                return -1;
            return stackUnits.IndexOf(unitVo);
        }
    }
}
