/*
 * Serializable data records edited in the Unity inspector: a level's setup (enemy, drop and
 * section placements, starting money, spawner list), object-pool entries, and upgrade tiers priced
 * as currency and amount pairs. LevelVo, UpgradeConfigData and PriceConfig are structs, so
 * assigning one copies its fields while arrays and lists stay shared; PoolHelperVo and UpgradeVo
 * are classes passed by reference.
 */
using System;
using Runtime.Enums;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct LevelVo
    {
        public bool isValid;
        public string levelId;
        public string levelName;

        /// <summary>
        /// Header only labels the next group of fields in the inspector; it changes no stored data.
        /// </summary>
        [Header("Scene Tools")] public string sceneName;
        public string levelVisualName;

        [Header("Global Settings")] [SerializeField]
        public EnemyPlacement[] enemyPlacements;

        [SerializeField] public SerializableVector3[] sectionStartPositions;
        [SerializeField] public DropPlacement[] dropPlacements;

        public int requiredRankToFinishLevel;
        public Wrapper.CurrencyVo startingMoney;
        public Color groundRectangleBackgroundColor;
        public System.Collections.Generic.List<EnemySpawnerData> EnemySpawnerData;
        public int BigIceCreamCount;
    }

    [Serializable]
    public class PoolHelperVo
    {
        public PoolKey Key;
        public int Count;
        public GameObject Prefab;
    }

    [Serializable]
    public class UpgradeVo
    {
        [SerializeField] public UpgradeConfigData[] upgradeData;
        public int CurrentUpgradeLevelIndex;
    }

    [Serializable]
    public struct UpgradeConfigData
    {
        public UpgradeType upgradeType;
        public BuildingUpgradeConfig buildingUpgradeConfig;
        public PriceConfig[] priceConfig;
        public Sprite upgradeImage;
    }

    [Serializable]
    public struct PriceConfig
    {
        public CurrencyType currencyType;
        public int amount;
    }
}
