using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class HqBuildingVo : CurrencyHolderBuildingVo
    {
        public int orderInHq;

        /// <summary>
        /// The building's entity, null while it has none.
        /// </summary>
        public Runtime.Entity.Buildings.BaseHqBuildingMono Mono => gameObjectRef ? gameObjectRef.GetComponent<Runtime.Entity.Buildings.BaseHqBuildingMono>() : null;

        public bool IsUnlocked => buildingStatsVo.shouldBeUnlocked;

        /// <summary>
        /// Payment steps toward the next level (0 to 4), the level itself, the currency the next
        /// level asks for and the amounts it asks; a building is bought once past level 0.
        /// </summary>
        public int UpgradeLevel;
        [NonSerialized] public ResourceContainer ResourceContainer = new ResourceContainer();
        [NonSerialized] public object TentGroupType;
        /// <summary>
        /// Materials collected toward the building.
        /// </summary>
        [NonSerialized] public List<int> CollectedMaterialVoNumber = new List<int>();
        /// <summary>
        /// Which scene building this is, and whether it stands and is bought in the scene.
        /// </summary>
        [NonSerialized] public Runtime.Entity.Mounts.BuildingEnumID BuildingEnumID;
        [NonSerialized] public bool IsActiveState, IsPurchasedState;
        public int HqLevel => buildingStatsVo.buildingLevel;
        public Runtime.Enums.CurrencyType ResourceType => buildingStatsVo.GetNextLevelPrices().Select(price => price.currencyType).FirstOrDefault();
        public List<int> BuildingUpgradePriceList => buildingStatsVo.GetNextLevelPrices().Select(price => price.amount).ToList();
        public bool IsPurchased => buildingStatsVo.buildingLevel > 0;
        public Runtime.Enums.Faction Faction => team == 0 ? Runtime.Enums.Faction.Player : Runtime.Enums.Faction.Enemy;

        /// <summary>
        /// A warp building sends units on to another stacking building, described by its asset;
        /// canMerge lets units merge into this one.
        /// </summary>
        public bool hasWarp;
        [NonSerialized] public object assetData;
        public bool canMerge;
        public bool IsMaxLevelCompleted => !buildingStatsVo.canUpgrade;
        public bool IsItLastCompletedBuildingLevel => !buildingStatsVo.canUpgrade;
        public int CurrentLevelIndex => buildingStatsVo.buildingLevel;

        /// <summary>
        /// The rank area raises the player's rank to its level.
        /// </summary>
        public bool IsRankWallHq => buildingType == Runtime.Enums.BuildingType.RANK_AREA;
        public bool IsRankIncreaser => buildingType == Runtime.Enums.BuildingType.RANK_AREA;
        public int CurrentRankValue => buildingStatsVo.buildingLevel;

        /// <summary>
        /// Scene parts of the building, filled by its entity: exterior renderers, weapons by
        /// WeaponTypes, construction models and life-saver spawners.
        /// </summary>
        [NonSerialized] public List<BaseVo> ExteriorVo = new List<BaseVo>();
        [NonSerialized] public List<BaseVo>[] WeaponVo = { new List<BaseVo>(), new List<BaseVo>() };
        [NonSerialized] public List<ConstructionModelVo> ConstructionModelVos = new List<ConstructionModelVo>();
        [NonSerialized] public BuildingSpawnerVo BuildingSpawnerVo = new BuildingSpawnerVo();

        /// <summary>
        /// The kind of unit the building spawns or holds; BASE for the others.
        /// </summary>
        public Runtime.Enums.UnitType UnitType => buildingType switch
        {
            Runtime.Enums.BuildingType.TENT or Runtime.Enums.BuildingType.TENT_2 or Runtime.Enums.BuildingType.TENT_3
                or Runtime.Enums.BuildingType.TENT_4 or Runtime.Enums.BuildingType.SOLIDER_STACK => Runtime.Enums.UnitType.FOOT_SOLIDER,
            Runtime.Enums.BuildingType.TANK_HANGAR or Runtime.Enums.BuildingType.TANK_STACK => Runtime.Enums.UnitType.TANK,
            Runtime.Enums.BuildingType.MEDIC_TENT => Runtime.Enums.UnitType.LIFE_SAVER,
            _ => Runtime.Enums.UnitType.BASE
        };
        public BuildingStatsVo buildingStatsVo;
        [NonSerialized] public bool isUpgradeSlotVisible;
        [HideInInspector] public Dictionary<string, object> customDataHolders;
        [NonSerialized] public List<SlotVo> Slots;
        [NonSerialized] public bool IsNew;
        public Runtime.Model.Runner.HqBuildingType Type;
        [NonSerialized] public List<UnitVo> UnitVos = new List<UnitVo>();

        /// <summary>
        /// Each currency of the next level's price against what the building already holds.
        /// </summary>
        public List<CurrencyRequirement> NextLevelCurrencyRequirements => buildingStatsVo.GetNextLevelPrices()
            .Select(price => new CurrencyRequirement { TotalCurrencyAmount = price.amount, CurrentCurrencyAmount = currencyVo.GetCurrency(price.currencyType) })
            .ToList();

        /// <summary>
        /// Keyed by the runtime type's full name, so one value per type; binding the same type
        /// again overwrites. Throws if the dictionary is null.
        /// </summary>
        public void BindData(object customData)
        {
            customDataHolders[customData.GetType().ToString()] = customData;
        }

        /// <summary>
        /// Returns true whenever the key exists, even if the stored value is not a T, in which case
        /// result is null.
        /// </summary>
        public bool TryToGetData<T>(out T result) where T : class
        {
            if (customDataHolders.TryGetValue(typeof(T).ToString(), out var storedData))
            {
                result = storedData as T;
                return true;
            }

            result = default;

            return false;
        }
    }
}
