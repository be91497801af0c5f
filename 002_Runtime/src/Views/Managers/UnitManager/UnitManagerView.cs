/*
 * Keeps the live unit objects for a set of UnitVo records and forwards per-frame ticks to active
 * combat units. Each unit comes from the pool under its vo's poolKey and is subscribed to its
 * death event. That event is passed on as OnUnitDied with the unit's vo. Init must run before any
 * add, remove or load, because _units is null until then. Each add or remove rebuilds a cached
 * array, and Update and LateUpdate iterate that array rather than the list.
 */
using System.Collections.Generic;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Data.ValueObject;
using Runtime.Entity;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Runtime.Views.Managers.UnitManager
{
    public class UnitManagerView : MVCPoolView
    {
        public UnityAction<UnitVo> OnUnitDied;

        private List<BaseUnitMono> _units;
        /// <summary>
        /// Starts as an empty array so Update and LateUpdate do nothing until Init runs.
        /// </summary>
        private BaseUnitMono[] _cachedUnitsAsArray = new BaseUnitMono[0];

        public void Init()
        {
            _units = new List<BaseUnitMono>();
            _cachedUnitsAsArray = _units.ToArray();
        }

        private BaseUnitMono SpawnNewUnit(UnitVo unitVo)
        {
            var unit = _pool.Spawn(unitVo.poolKey.ToString()).GetComponent<BaseUnitMono>();
            unit.SetVo(unitVo);
            unitVo.ApplyCachedTransformFromVo();
            unit.OnDead += OnUnitDead;
            return unit;
        }

        private void OnUnitDead(BaseEntityMono deadUnit)
        {
            // The cast assumes the dead entity's vo is a UnitVo; any other type throws
            // InvalidCastException.
            OnUnitDied?.Invoke((UnitVo)deadUnit.baseGameEntityVo);
        }

        public void OnUnitLoaded(List<UnitVo> unitVos)
        {
            // A copy is iterated because OnUnitRemoved removes items from _units.
            foreach (var unit in _units.ToArray()) OnUnitRemoved(unit.unitVo);
            // An enemy killed before the save stays off the field, as it left it when it fell.
            foreach (var unitVo in unitVos) if (unitVo.faction != Faction.Enemy || !unitVo.unitStatsVo.isDead) OnUnitAdded(unitVo);
        }

        public void OnUnitAdded(UnitVo unitVo)
        {
            _units.Add(SpawnNewUnit(unitVo));
            _cachedUnitsAsArray = _units.ToArray();
        }

        public void OnUnitRemoved(UnitVo unitVo)
        {
            var unit = _units.Find(u => u.unitVo == unitVo);
            // The `is null` test only skips vos that are not in the list. A destroyed unit is
            // still unsubscribed and removed, and the later bool check skips despawning it.
            if (unit is null) return;
            unit.OnDead -= OnUnitDead;
            _units.Remove(unit);
            _cachedUnitsAsArray = _units.ToArray();
            if (unit) _pool.Despawn(unit.gameObject);
        }

        public void OnUnitUpdated(UnitVo unitVo)
        {
            var unit = _units.Find(u => u.unitVo == unitVo);
            if (unit) unit.OnUnitVoUpdated();
        }

        private void Update()
        {
            // Only active CombatUnit instances are ticked; inactive ones stay in the array but are
            // skipped.
            foreach (var unit in _cachedUnitsAsArray)
                if (unit is CombatUnit combatUnit && unit.gameObject.activeSelf) combatUnit.UpdateTick();
        }

        private void LateUpdate()
        {
            foreach (var unit in _cachedUnitsAsArray)
                if (unit is CombatUnit combatUnit && unit.gameObject.activeSelf) combatUnit.LateUpdateTick();
        }
    }
}
