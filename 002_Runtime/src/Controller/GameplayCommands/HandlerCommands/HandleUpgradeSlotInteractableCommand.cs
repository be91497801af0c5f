using System;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Spends the player's resources to raise a building through upgrade levels 0 to 4, then
    /// through HQ levels up to 10.
    /// </summary>
    public class HandleUpgradeSlotInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private AnalyticsSignals analyticsSignals { get; set; }

        private BaseHqBuildingMono _baseHqBuildingMono;

        private float _lastTransactionTime;
        private float _lastUpgradeTime;

        protected override void OnUpdate()
        {
            var interactedCurrentTime = UnityEngine.Time.time;
            var remainingTransactionTime = interactedCurrentTime - _lastTransactionTime;
            // Spending waits until hqDeliverTime has passed since the player last left the zone.
            // This stops resources flowing the moment the player re-enters.
            var isCompletedTransaction = remainingTransactionTime >= playerModel.hqDeliverTime;

            // The null-conditional yields a null level when no building is bound, so the
            // comparison is false and nothing is spent.
            if (isCompletedTransaction && _baseHqBuildingMono?.HqBuildingVo.UpgradeLevel <= 3)
            {
                var shouldIncreaseLevel = TryToSpendCollectableResourceForUpgrade(new
                {
                    remainingCostVo = new CurrencyVo(BaseInteractableResourceType,
                        Convert.ToInt32(CachedGoldReverseMath_X10(_baseHqBuildingMono.HqBuildingVo.ResourceType,
                            _baseHqBuildingMono.HqBuildingVo.UpgradeLevel,
                            _baseHqBuildingMono.HqBuildingVo.Faction))),
                    command = this,
                });

                if (shouldIncreaseLevel)
                {
                    int currentHqLevel = _baseHqBuildingMono.HqBuildingVo.HqLevel;

                    // Clamps the step to 4. For example, level 3 becomes 4, and level 4 stays at
                    // 4.
                    var upgradeLevel = Mathf.Min(_baseHqBuildingMono.HqBuildingVo.UpgradeLevel + 1, 4);

                    // When past level 3, the upgrade level wraps to 0 and the HQ level goes up by
                    // one, for example HQ 5 becomes HQ 6. At HQ 10 nothing is upgraded.
                    if (_baseHqBuildingMono.HqBuildingVo.UpgradeLevel > 3)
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
                    // Refreshes the shown cost so it matches the new level.
                    _baseHqBuildingMono.ShowCostWithArrow();

                    var currentTime = Time.time;
                    var timePassed = currentTime - _lastUpgradeTime;

                    // Throttles the upgrade sound to at most once every 2 seconds, even when
                    // several upgrades land quickly.
                    if (timePassed > 2f)
                    {
                        AudioController.PlayAudio(
                            _baseHqBuildingMono is RedBuildingStartEndMono ? 31 : 34);
                        _lastUpgradeTime = currentTime;
                    }
                }
            }
        }


        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _baseHqBuildingMono)
            {
                // Starts the delivery wait that OnUpdate checks before spending again.
                _lastTransactionTime = Time.time;

                // A building at upgrade level 4 hides its world canvases when the player leaves
                // and shows them again on entry.
                if (_baseHqBuildingMono.HqBuildingVo.UpgradeLevel == 4)
                {
                    _baseHqBuildingMono.DeActiveHqBuildingWithWorldCanvases();
                }
            }
        }


        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _baseHqBuildingMono)
            {
                var levelIncrement = 0;
                // At level 4 the cost shown is for the next step, not the current one.
                if (_baseHqBuildingMono.HqBuildingVo.UpgradeLevel == 4)
                {
                    levelIncrement = 1;
                }
                _baseHqBuildingMono.ShowCostWithArrow(levelIncrement);

                var decreaseCurrency =
                    new Currency(_baseHqBuildingMono.HqBuildingVo.ResourceType, (int)(-UnitArg.X_PERS_NEGATIVE));
                HqMoneyAreaController.IncorrectHqTransactionBasedPurchases?.Invoke(decreaseCurrency);

                if (_baseHqBuildingMono.HqBuildingVo.UpgradeLevel == 4)
                {
                    _baseHqBuildingMono.ActiveHqBuildingWithWorldCanvases();
                }
            }
        }
    }
}
