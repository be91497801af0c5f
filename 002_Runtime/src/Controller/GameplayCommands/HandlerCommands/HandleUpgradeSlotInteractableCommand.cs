/*
 * Upgrades an HQ building in paid steps while the player stands in its upgrade slot. UpgradeLevel
 * counts steps from 0 to 4, and each step costs a fifth of the next level's price. A step paid at
 * step 4 resets the count to 0 and raises HqLevel by one, up to 10. Entering binds the building,
 * shows the cost, notifies the HQ money area and, at step 4, activates its world canvases. Each
 * update, once the delivery time has passed since the last exit, tries to pay one step. Exiting
 * stamps that time, deactivates canvases at step 4 and unbinds the building.
 */
using System;
using Runtime.Controller.Audio;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleUpgradeSlotInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private AnalyticsSignals analyticsSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        private BaseHqBuildingMono _baseHqBuildingMono;

        private float _lastTransactionTime;
        private float _lastUpgradeTime;

        protected override void OnUpdate()
        {
            var interactedCurrentTime = UnityEngine.Time.time;
            var timeSinceLastTransaction = interactedCurrentTime - _lastTransactionTime;
            // _lastTransactionTime is only set on exit, so re-entering within hqDeliverTime of
            // leaving pays nothing until that time has passed.
            var isCompletedTransaction = timeSinceLastTransaction >= playerModel.hqDeliverTime;

            // With no bound building the null-conditional yields null and the lifted comparison is
            // false, so nothing is paid.
            if (isCompletedTransaction && _baseHqBuildingMono?.hqBuildingVo.UpgradeLevel <= 4)
            {
                // The anonymous object is read back by reflection through the property name
                // remainingCostVo, so that name must match the string in
                // TryToSpendCollectableResourceForUpgrade.
                var shouldIncreaseLevel = TryToSpendCollectableResourceForUpgrade(new
                {
                    remainingCostVo = new CurrencyVo(BaseInteractableResourceType,
                        Convert.ToInt32(GetUpgradeStepCost(_baseHqBuildingMono.hqBuildingVo.ResourceType,
                            _baseHqBuildingMono.hqBuildingVo.UpgradeLevel,
                            _baseHqBuildingMono.hqBuildingVo.Faction))),
                    command = this,
                });

                if (shouldIncreaseLevel)
                {
                    analyticsSignals.OnUpgradeInteract.Dispatch(UpgradeArgs);
                    int currentHqLevel = _baseHqBuildingMono.hqBuildingVo.HqLevel;

                    // The step count rises by one and is capped at 4. For example, a building at
                    // step 2 moves to 3 and keeps its HQ level.
                    var upgradeLevel = Mathf.Min(_baseHqBuildingMono.hqBuildingVo.UpgradeLevel + 1, 4);

                    // At step 4 the payment completes a level: from HQ level 3 the call becomes
                    // Upgrade(0, 4). At HQ level 10 the method returns before Upgrade is called.
                    if (_baseHqBuildingMono.hqBuildingVo.UpgradeLevel > 3)
                    {
                        upgradeLevel = 0;
                        if (currentHqLevel < 10)
                        {
                            currentHqLevel++;
                        }
                        else
                        {
                            return;
                        }
                    }

                    _baseHqBuildingMono.Upgrade(upgradeLevel, currentHqLevel);
                    // A new HQ level is raised through the upgrade command, which saves it and
                    // sends the level update.
                    if (currentHqLevel != _baseHqBuildingMono.hqBuildingVo.HqLevel)
                    {
                        gameplaySignals.UpgradeHqBuilding.Dispatch(_baseHqBuildingMono.hqBuildingVo, true);
                        analyticsSignals.OnUpgrade.Dispatch(UpgradeArgs);
                    }
                    // Redraws the cost for the building's new state after every paid step.
                    _baseHqBuildingMono.ShowCostWithArrow();

                    var currentTime = Time.time;
                    var timePassed = currentTime - _lastUpgradeTime;

                    // The upgrade sound plays at most once every 2 s, with a different clip for
                    // RedBuildingStartEndMono. Steps paid at t = 10, 10.5 and 12.1 play it at 10
                    // and 12.1.
                    if (timePassed > 2f)
                    {
                        AudioController.PlayAudio(
                            _baseHqBuildingMono is RedBuildingStartEndMono ? 31 : 34);
                        _lastUpgradeTime = currentTime;
                    }
                }
            }
        }


        /// <summary>
        /// The level in play and the building paid into, for the upgrade analytics.
        /// </summary>
        private InteractionArgs UpgradeArgs => new InteractionArgs
            { level_id = playerModel.currentLevelIndex.ToString(), game_id = _baseHqBuildingMono.hqBuildingVo.id };

        /// <summary>
        /// The currency the building's next level asks for.
        /// </summary>
        private CurrencyType BaseInteractableResourceType => _baseHqBuildingMono.hqBuildingVo.ResourceType;

        /// <summary>
        /// The cost of one of the five upgrade steps: a fifth of what the next level asks for in
        /// that currency, at least one.
        /// </summary>
        private float GetUpgradeStepCost(CurrencyType resourceType, int upgradeLevel, Faction faction)
        {
            // Looks up the next level's price entry in the building's own resource type; the
            // result is null when that type is absent.
            var price = _baseHqBuildingMono.hqBuildingVo.buildingStatsVo.GetNextLevelPrices().Find(item => item.currencyType == resourceType);
            // Rounds a fifth of the price up, with a minimum of one. A price of 12 gives 2.4,
            // rounded up to 3, so five steps pay 15. A missing price gives 0, which becomes 1.
            return Mathf.Max(1, Mathf.CeilToInt((price?.amount ?? 0) / 5f));
        }

        /// <summary>
        /// Moves one step's cost (the remainingCostVo of the arguments) from the player into the
        /// building; false while the player cannot pay it or the building has no level left.
        /// </summary>
        private bool TryToSpendCollectableResourceForUpgrade(object spendArguments)
        {
            // A building whose stats forbid upgrading takes no payment.
            if (!_baseHqBuildingMono.hqBuildingVo.buildingStatsVo.canUpgrade) return false;
            // GetProperty by name returns null if the property is missing, and the chained
            // GetValue call would then throw.
            var cost = (CurrencyVo)spendArguments.GetType().GetProperty("remainingCostVo").GetValue(spendArguments);
            var costItem = cost.currencies[0];
            // The balance is checked before spending, so a player short of the step cost keeps
            // everything and the step is retried on the next frame. With a cost of 3 and a balance
            // of 2, nothing happens.
            if (playerModel.PlayerCurrency.GetCurrency(costItem.currencyType) < costItem.amount) return false;
            playerModel.PlayerCurrency.SpendCurrency(costItem.currencyType, costItem.amount, CurrencySource.UPGRADE_BUILDING);
            // The amount taken from the player is credited, unchanged, into the building's
            // currency vo.
            _baseHqBuildingMono.hqBuildingVo.currencyVo.AddCurrency(costItem.currencyType, costItem.amount, CurrencySource.UPGRADE_BUILDING);
            return true;
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (_baseHqBuildingMono && interactable.BaseInteractableMono == _baseHqBuildingMono)
            {
                // This stamp starts the hqDeliverTime wait that Update checks before the next
                // payment.
                _lastTransactionTime = Time.time;

                // Canvases activated on entry at step 4 are turned off again when the player
                // leaves at that step.
                if (_baseHqBuildingMono.hqBuildingVo.UpgradeLevel == 4)
                {
                    _baseHqBuildingMono.DeActiveHqBuildingWithWorldCanvases();
                }

                // Nothing is spent while the player is away from the slot.
                _baseHqBuildingMono = null;
            }
        }


        protected override void OnInteractableEnter(IInteractable interactable)
        {
            // The slot's building is the one spent into while the player stands there.
            if (interactable.interactableType == InteractableType.UPGRADE_AREA)
                _baseHqBuildingMono = interactable.BaseInteractableMono as BaseHqBuildingMono;
            if (_baseHqBuildingMono && interactable.BaseInteractableMono == _baseHqBuildingMono)
            {
                var levelIncrement = 0;
                if (_baseHqBuildingMono.hqBuildingVo.UpgradeLevel == 4)
                {
                    // At step 4 the cost is shown with an increment of one.
                    levelIncrement = 1;
                }
                _baseHqBuildingMono.ShowCostWithArrow(levelIncrement);

                var decreaseCurrency =
                    new Currency(_baseHqBuildingMono.hqBuildingVo.ResourceType, (int)(-UnitArg.X_PERS_NEGATIVE));
                HqMoneyAreaController.IncorrectHqTransactionBasedPurchases?.Invoke(decreaseCurrency);

                if (_baseHqBuildingMono.hqBuildingVo.UpgradeLevel == 4)
                {
                    _baseHqBuildingMono.ActiveHqBuildingWithWorldCanvases();
                }
            }
        }
    }
}
