/*
 * Run-time progress of a level: enemy kill counts, combat count, current section and enemies per
 * section, with helpers that derive level state from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class RuntimeLevelDataVo
    {
        public List<DropPlacement>  dropPlacements;
        public int                  killedEnemyUnitCount;
        public int                  enemyUnitCount;
        public int                  combatCount;
        public int                  currentSectionIndex;
        public int[]                enemyCountPerSection;
        
        /// <summary>
        /// True only when the two counts match exactly; with no enemies at all it is already true.
        /// </summary>
        public bool allEnemyUnitsAreDead => killedEnemyUnitCount == enemyUnitCount;

        public int  sectionCount => enemyCountPerSection.Length;
        /// <summary>
        /// An empty enemyCountPerSection makes this compare against -1, so no section counts as the
        /// last.
        /// </summary>
        public bool isThisLastSection => currentSectionIndex == enemyCountPerSection.Length - 1;

        /// <summary>
        /// The next building entered for the first time; no such queue is kept, so null.
        /// </summary>
        public object PopOutFirstBuilding() => null;
    }
}
