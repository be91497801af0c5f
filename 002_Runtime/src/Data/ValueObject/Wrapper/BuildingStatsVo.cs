/*
 * Adds a level, visibility and unlock flags, and price lists indexed by level to the health stats,
 * so price lookups follow the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class BuildingStatsVo : BaseStatsVo
    {
        public int buildingLevel;
        public int buildingMaxLevel;
        public bool shouldBeVisible;
        public bool shouldBeUnlocked;
        public bool ignoreVisibilityUpdate;
        [SerializeField] public List<List<CurrencyItemVo>> levelPrices;

        public List<CurrencyItemVo> GetCurrentLevelPrices() => levelPrices[buildingLevel];

        public List<CurrencyItemVo> GetNextLevelPrices()
        {
            // Clamped to the max level, so at the top the next price is the current one: level 3
            // of max 3 reads levelPrices[3]; levelPrices needs buildingMaxLevel + 1 entries.
            var upgradeableLevel = Mathf.Min(buildingLevel + 1, buildingMaxLevel);
            return levelPrices[upgradeableLevel];
        }

        /// <summary>
        /// Upgrading stays possible until buildingLevel equals buildingMaxLevel.
        /// </summary>
        public bool canUpgrade => buildingLevel != buildingMaxLevel;

        public override object Clone()
        {
            var buildingStatsVo = new BuildingStatsVo
            {
                healthLevels = healthLevels,
                maxHealth = maxHealth,
                isGod = isGod,

                buildingLevel = buildingLevel,
                buildingMaxLevel = buildingMaxLevel,
                shouldBeVisible = shouldBeVisible,
                shouldBeUnlocked = shouldBeUnlocked,
                ignoreVisibilityUpdate = ignoreVisibilityUpdate,
                levelPrices = levelPrices
            };
            // The current health field is private to the base class, so it is restored through
            // SetHealth after the initializer; levelPrices and healthLevels stay shared with the
            // source.
            buildingStatsVo.SetHealth(currentHealth);

            return buildingStatsVo;
        }
    }
}
