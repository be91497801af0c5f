using System.Collections.Generic;
using Runtime.Definitions.Weapon;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    /// <summary>
    /// A scene part of a building: its object, whether it draws the rank area, and the weapon it
    /// shows.
    /// </summary>
    public class BaseVo
    {
        public GameObject RuntimeGo;
        public bool IsRankAreaRenderer;
        public WeaponType FireArmsDeviceType;
    }

    public class ConstructionModelVo
    {
        public WeaponTypes WeaponTypes;
        public int LevelIndex;
    }

    public class BuildingSpawnerVo
    {
        public List<LifeSaveSpawnerVo> LifeSaveSpawnersVo = new List<LifeSaveSpawnerVo>();
    }

    /// <summary>
    /// A spawn point of a life saver; Entity is the life saver once spawned.
    /// </summary>
    public class LifeSaveSpawnerVo
    {
        public bool IsSpawned;
        public Transform SpawnPoint;
        public int SpawnIndex;
        public GameObject Entity;
    }
}
