/*
 * ScriptableObject asset that sets up a run: the player's pool key, the starting level, section
 * and rank indices, and the list of levels.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName = "CD_LevelConfig", menuName = "ScriptableObjects/LevelConfigSo", order = 0)]
    public class CD_LevelConfigData :  SerializedScriptableObject
    {
        public PoolKey playerPoolKey;
        public int      startLevelIndex;
        public int      startLevelSectionIndex;
        public int      startRankIndex;
        public Runtime.Model.Stage.UnitEncounter _unitEncounter;

        [SerializeField]
        public LevelVo [] levels;

        /// <summary>
        /// Wraps the index with modulo so levels repeat; with 3 levels, index 4 returns levels[1].
        /// An empty array throws.
        /// </summary>
        public LevelVo GetLevelCycled(int levelIndex) => levels[levelIndex % levels.Length];
    }
}
