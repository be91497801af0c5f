/*
 * Saved data for a building that spawns units. Each level entry sets the unit pool key, level and
 * weapon overrides, and the spawn interval.
 */
using System;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class SpawnerBuildingVo : HqBuildingVo
    {
        [Serializable]
        public struct SpawnerUnitData
        {
            public PoolKey    unitKey;
            public int        overrideUnitLevel;
            public WeaponType overrideWeaponType;
            public float      spawnInterval;
        }

        public SpawnerUnitData[] entitiesToSpawn;

        /// <summary>
        /// Not serialized, so it starts at zero after loading.
        /// </summary>
        [NonSerialized]
        public float lastSpawnTime;

        public SpawnerUnitData GetSpawnerData(int level)
        {
            // Levels past the end of the array reuse the last entry; level 4 with 2 entries reads
            // index 1.
            return entitiesToSpawn[Mathf.Clamp(level, 0, entitiesToSpawn.Length - 1)];
        }
        
        public float GetSpawnIntervalLevel(int level)
        {
            return entitiesToSpawn[Mathf.Clamp(level, 0, entitiesToSpawn.Length - 1)].spawnInterval;
        }
    }
}
