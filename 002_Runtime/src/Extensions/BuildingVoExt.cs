/*
 * Extension helpers for HqBuildingVo: finding a component on a slot child's prefab, copying
 * placement data into the vo, validity checks, next-level cost and progress, and visibility and
 * unlock decisions taken from an unlock config's conditions against player rank or level. Every
 * HasValidData variant funnels into the private Valid<T>, which fails, and by default logs, on a
 * missing id and, for gameplay checks, on a scene object without the mono. Visibility leans on
 * ShouldBeBuilt, which reads only the vo's shouldBeUnlocked stat.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Extensions
{
    public static partial class BuildingVoExt
    {
        /// <summary>
        /// Scans slots in order. An invalid slot, slot prefab or child aborts the whole search with
        /// false, and slots with no children are skipped. The first primary child settles the
        /// answer from its GameObjectReference prefab, even if T is missing there. A non-primary
        /// child counts only with the AddressablePrefab key, and the first such prefab carrying T
        /// wins. Example: children [addressable without T, primary with T] give true from the
        /// primary.
        /// </summary>
        public static bool TryToGetGameObjectRefComponent<T>(this HqBuildingVo hqBuildingVo, out T result)
            where T : Component
        {
            result = null;
            if (hqBuildingVo.Slots.IsNullOrEmpty()) return false;
            foreach (var slotVo in hqBuildingVo.Slots)
            {
                if (!slotVo.HasValidData()) return false;
                if (!slotVo.SlotPrefabVo.HasValidData()) return false;
                if (slotVo.SlotChildVos.IsNullOrEmpty()) continue;
                foreach (var slotChildVo in slotVo.SlotChildVos)
                {
                    if (!slotChildVo.HasValidData()) return false;
                    if (slotChildVo.IsPrimary)
                        return slotChildVo.GameObjectReference.prefab.TryGetComponent(out result);
                    if (slotChildVo.BaseAssetKey != BaseAssetKey.AddressablePrefab) continue;
                    // The cast relies on the AddressablePrefab key meaning the object is an
                    // AddressablePrefabVo; any other type throws InvalidCastException.
                    var addressablePrefabVo = (AddressablePrefabVo)slotChildVo;
                    if (!addressablePrefabVo.AddressableGameObjectReference.prefab.TryGetComponent(out result))
                        continue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the building level is taken from the placement's stats; position and rotation go
        /// into the cached fields, not onto a transform.
        /// </summary>
        public static void ApplyPlacementData(this HqBuildingVo hqBuildingVo, BuildingPlacement buildingPlacement)
        {
            hqBuildingVo.poolKey = buildingPlacement.buildingPoolKey;
            hqBuildingVo.buildingStatsVo.buildingLevel = buildingPlacement.buildingStatsVo.buildingLevel;
            hqBuildingVo.cachedPosition = buildingPlacement.localPosition;
            hqBuildingVo.cachedRotation = buildingPlacement.localRotation;
        }

        /// <summary>
        /// NoCheck tests only for a vo with an id; logError controls the Debug.LogError call.
        /// </summary>
        public static bool HasValidData(this HqBuildingVo buildingVo, bool logError = true)
        {
            return Valid(buildingVo, HqBuildingValidityCheckType.NoCheck, out _, out _, logError);
        }

        /// <summary>
        /// WithMonoBaseClass also needs gameObjectRef to carry a BaseHqBuildingMono; the generic
        /// overload below hands it back as T.
        /// </summary>
        public static bool HasValidDataForGameplay(this HqBuildingVo buildingVo, bool logError = true)
        {
            return Valid(buildingVo,
                HqBuildingValidityCheckType.WithMonoBaseClass
                , out _, out _, logError);
        }

        public static bool HasValidDataForGameplay<T>(this HqBuildingVo buildingVo, out T result, bool logError = true)
            where T : BaseHqBuildingMono
        {
            return Valid(
                buildingVo,
                HqBuildingValidityCheckType.WithMonoBaseClass
                , out _
                , out result, logError);
        }

        /// <summary>
        /// Per currency of the next level's price, the amount the building still lacks.
        /// </summary>
        public static List<CurrencyItemVo> NextLevelRemainingCurrency(this HqBuildingVo hqBuildingVo)
        {
            // One entry per next-level price, even when it is already covered: a price of 100 with
            // 30 held gives 70, and with 150 held gives 0.
            return hqBuildingVo.buildingStatsVo.GetNextLevelPrices().Select(price => new CurrencyItemVo
            {
                currencyType = price.currencyType,
                amount = Mathf.Max(price.amount - hqBuildingVo.currencyVo.GetCurrency(price.currencyType), 0)
            }).ToList();
        }

        /// <summary>
        /// Sums totals and current amounts over all requirements; no requirements or a zero total
        /// counts as complete. Example: 10 of 40 plus 20 of 60 gives 30/100 = 0.3.
        /// </summary>
        public static float NextLevelProgressRatio(this HqBuildingVo hqBuildingVo)
        {
            if (hqBuildingVo.NextLevelCurrencyRequirements.IsNullOrEmpty()) return 1;
            var total = 0;
            var current = 0;
            foreach (var requirement in hqBuildingVo.NextLevelCurrencyRequirements)
            {
                total += requirement.TotalCurrencyAmount;
                current += requirement.CurrentCurrencyAmount;
            }

            if (total == 0) return 1;
            return current / (float)total;
        }

        public static bool ShouldBeVisible(this HqBuildingVo buildingVo,
            CD_HqUnlockConfig.UnlockConfig unlockConfig,
            List<HqBuildingVo> otherBuildings, int playerRank)
        {
            // Only the first RankToVisible condition decides: an unparsable parameter or a rank
            // below it breaks out with false, and later ones are never read. Example: a required 5
            // gives false at rank 4 and true at rank 5.
            bool CheckConditions()
            {
                if (unlockConfig.Conditions.IsNullOrEmpty()) return false;
                foreach (var condition in unlockConfig.Conditions.Where(s =>
                             s.condition == UnlockConditionEnum.RankToVisible))
                {
                    if (!int.TryParse(condition.parameter1, out var requiredRank))
                        break;
                    if (playerRank < requiredRank) break;
                    return true;
                }

                return false;
            }

            // With no BuildingBuildToVisibleOrVisible condition, the other buildings are never
            // examined.
            bool CheckOtherConditions()
            {
                if (unlockConfig.Conditions.IsNullOrEmpty()) return false;
                foreach (var condition in unlockConfig.Conditions.Where(s =>
                             s.condition == UnlockConditionEnum.BuildingBuildToVisibleOrVisible))
                {
                    // Any BuildingBuildToVisibleOrVisible condition makes the building visible
                    // once some other building passes ShouldBeBuilt against this same config.
                    if (otherBuildings.Any(s => s.ShouldBeBuilt(unlockConfig)))
                        return true;
                }

                return false;
            }

            // Short-circuits left to right, so the scan over other buildings runs only when
            // neither the rank check nor this building's own flag already makes it visible.
            return CheckConditions() || buildingVo.ShouldBeBuilt(unlockConfig) || CheckOtherConditions();
        }

        /// <summary>
        /// False for a new building, no slots, no conditions or no valid slot. Unlike the rank
        /// checks, an unparsable PlayerLevelSwellVisible parameter is skipped. The first parsable
        /// one decides, using the lowest SlotPrefabVo.Level among empty slots, rounded. Example:
        /// empty levels 3.4 and 5 give 3; with parameter 2, player level 5 gives true and 4 gives
        /// false.
        /// </summary>
        public static bool ShouldUpgradeSlotsBeVisible(this HqBuildingVo buildingVo,
            CD_HqUnlockConfig.UnlockConfig unlockConfig,
            int currentPlayerLevel)
        {
            if (buildingVo.IsNew) return false;
            if (buildingVo.Slots.IsNullOrEmpty()) return false;
            if (unlockConfig.Conditions.IsNullOrEmpty()) return false;
            if (!buildingVo.Slots.Any(s => s.HasValidData())) return false;
            foreach (var unlockCondition in unlockConfig.Conditions.Where(s =>
                         s.condition == UnlockConditionEnum.PlayerLevelSwellVisible))
            {
                if (!int.TryParse(unlockCondition.parameter1, out var swellingLevel)) continue;
                var emptySlots = buildingVo.Slots.Where(s => s.IsSlotEmpty()).ToList();
                if (emptySlots.Count == 0) return false;
                var level = Mathf.RoundToInt(emptySlots.Min(s => s.SlotPrefabVo.Level));
                return level + swellingLevel <= currentPlayerLevel;
            }

            return false;
        }

        /// <summary>
        /// Any RankToUnlock condition at or below the current rank sets true, but an unparsable
        /// parameter stops the scan and keeps earlier results. Example: parameters "3", "x", "1" at
        /// rank 2 give false, because "1" is never reached.
        /// </summary>
        public static bool ShouldBeUnlocked(this HqBuildingVo buildingVo,
            CD_HqUnlockConfig.UnlockConfig unlockConfig,
            int currentPlayerRank)
        {
            if (unlockConfig.Conditions.IsNullOrEmpty()) return false;
            var result = false;
            foreach (var condition in unlockConfig.Conditions.Where(s =>
                         s.condition == UnlockConditionEnum.RankToUnlock))
            {
                if (!int.TryParse(condition.parameter1, out var requiredRank)) break;

                if (currentPlayerRank >= requiredRank)
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Valid when the vo has an id; WithMonoBaseClass also needs its scene object to carry T.
        /// </summary>
        private static bool Valid<T>(HqBuildingVo buildingVo, HqBuildingValidityCheckType checkType, out string error,
            out T result, bool logError) where T : BaseHqBuildingMono
        {
            result = null;
            // The null test comes first, so id is never read from a null vo.
            error = buildingVo == null || string.IsNullOrEmpty(buildingVo.id) ? "Hq building vo has no id" : null;
            // Needs both a gameObjectRef and a successful TryGetComponent; either failing puts the
            // missing type's name in the error.
            if (error == null && checkType == HqBuildingValidityCheckType.WithMonoBaseClass &&
                (!buildingVo.gameObjectRef || !buildingVo.gameObjectRef.TryGetComponent(out result)))
                error = "Hq building vo has no " + typeof(T).Name;
            if (error != null && logError) Debug.LogError(error);
            return error == null;
        }

        private static bool Valid(HqBuildingVo buildingVo, HqBuildingValidityCheckType checkType, out string error,
            out BaseHqBuildingMono result, bool logError)
        {
            return Valid<BaseHqBuildingMono>(buildingVo, checkType, out error, out result, logError);
        }

        public static bool ShouldBeBuilt(this HqBuildingVo buildingVo, CD_HqUnlockConfig.UnlockConfig unlockConfig)
        {
            return buildingVo.buildingStatsVo.shouldBeUnlocked;
        }
    }
}
