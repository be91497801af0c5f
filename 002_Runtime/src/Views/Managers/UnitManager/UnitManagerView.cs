using System.Collections.Generic;
using MVC.Base.Runtime.Abstract.View;
using Pickers;
using Runtime.Combat.AttackBehaviours;
using Runtime.Data.ValueObject;
using Runtime.Entity;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Keys;
using Runtime.Managers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Runtime.Views.Managers.UnitManager
{
    public class UnitManagerView : MVCPoolView
    {
        /// <summary>
        /// Raised with the dead unit's saved data, so listeners get the UnitVo rather than the
        /// scene object.
        /// </summary>
        public UnityAction<UnitVo> OnUnitDied;

        private List<BaseUnitMono> _units;
        /// <summary>
        /// Held beside _units. Any code that changes the list has to refresh this array too, or the
        /// two will disagree.
        /// </summary>
        private BaseUnitMono[] _cachedUnitsAsArray;

        public void Init()
        {
        }

        private BaseUnitMono SpawnNewUnit(UnitVo unitVo)
        {
            return null;
        }

        private void OnUnitDead(BaseEntityMono arg0)
        {
        }

        public void OnUnitLoaded(List<UnitVo> unitVos)
        {
        }

        public void OnUnitAdded(UnitVo unitVo)
        {
        }

        public void OnUnitRemoved(UnitVo unitVo)
        {
        }

        public void OnUnitUpdated(UnitVo unitVo)
        {
        }

        /// <summary>
        /// Unity calls Update on every active view each frame, before any LateUpdate.
        /// </summary>
        private void Update()
        {
        }

        /// <summary>
        /// Runs after every Update in the same frame, so it sees the positions units moved to this
        /// frame.
        /// </summary>
        private void LateUpdate()
        {
        }
    }
}
