/*
 * Buys a mount from a mount HQ building while the player stands in its purchase zone. On init or
 * on entering a purchase-mount zone, the building is bound. Entering also shows its cost and
 * reports a currency change to the HQ money area. Each update tries to pay the first entry of the
 * building's upgrade price list. On success it marks the mount present, sets the player's current
 * mount, refreshes the building and dispatches the purchase and attach signals. Leaving the zone
 * can reset the top coin text, and both exit and removal unbind the building so updates stop
 * buying.
 */
using JetBrains.Annotations;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public partial class HandleMountPurchaseInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; [UsedImplicitly] set; }
        [Inject] private MountSignals mountSignals { get; set; }

        private MountHqBuildingMono _mountHqBuildingMono;

        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            // Nothing is bought while the player is in no mount building's zone.
            if (_mountHqBuildingMono == null) return;
            // Only the currency type of this value is read by TryToCoverPurchasePrice. The amount
            // actually paid is mountPrice, not GetPriceResult.
            var mountPurchaseCurrencyVo = new CurrencyVo(_mountHqBuildingMono.hqBuildingVo.ResourceType,
                (int)_mountHqBuildingMono.GetPriceResult());
            // The price charged is the first entry of the building's upgrade price list.
            int mountPrice = _mountHqBuildingMono.hqBuildingVo.BuildingUpgradePriceList[0];

            // Once a purchase sets isMountPresent, later updates get false here and buy nothing
            // more.
            var canPurchase = TryToCoverPurchasePrice(mountPurchaseCurrencyVo, mountPrice);

            // The purchase signal fires once, when the price is covered.
            if (canPurchase)
            {
                OnMountPurchased();
            }
        }

        private void OnMountPurchased()
        {
            mountSignals.OnMountPurchased.Dispatch();
            mountSignals.AttachCurrentPlayerMount.Dispatch();
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (_mountHqBuildingMono && interactable.BaseInteractableMono == _mountHqBuildingMono)
            {
                var currentTime = UnityEngine.Time.time;
                // Elapsed time since _lastInteractTime, measured against the player's HQ delivery
                // time.
                var timeSinceLastInteract = currentTime - _lastInteractTime;

                if (
                    _mountHqBuildingMono._playerHoldingCoinTextPool.Stack.Count > 0 &&
                    timeSinceLastInteract >= playerModel.hqDeliverTime
                )
                {
                    // Peek reads the top coin text without taking it off the pool's stack, then
                    // sets its shown value to "0".
                    _mountHqBuildingMono._playerHoldingCoinTextPool.Stack.Peek().SetValue("0", 0);
                }

                OnBuildingPurchaseFinished(interactable);
            }
        }

        /// <summary>
        /// Pays the mount's price from the player's currency; false when the mount is there
        /// already or the player cannot pay.
        /// </summary>
        private bool TryToCoverPurchasePrice(CurrencyVo price, int mountPrice)
        {
            var mountBuildingVo = _mountHqBuildingMono.mountBuildingVo;
            var currencyType = price.currencies[0].currencyType;
            // Both checks come before any spending, so a refusal changes nothing. With a price of
            // 50, a player holding 40 is refused, while one holding 60 pays and keeps 10.
            if (mountBuildingVo.isMountPresent || playerModel.PlayerCurrency.GetCurrency(currencyType) < mountPrice) return false;
            playerModel.PlayerCurrency.SpendCurrency(currencyType, mountPrice, CurrencySource.MOUNT_PURCHASE);
            mountBuildingVo.isMountPresent = true;
            // The player's mount is the one clamped to the building's current level, set only
            // after the price is paid.
            playerModel.currentMount = mountBuildingVo.GetClampedMountForCurrentBuildingLevel();
            _mountHqBuildingMono.OnUnitVoUpdated();
            return true;
        }

        /// <summary>
        /// The player left the building's zone: nothing more is bought until the next entry.
        /// </summary>
        private void OnBuildingPurchaseFinished(IInteractable interactable) => _mountHqBuildingMono = null;

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
            // The mount building of the zone entered is the one bought from.
            if (interactable.interactableType == InteractableType.PURCHASE_MOUNT && BaseInteractableMono is MountHqBuildingMono mount)
                _mountHqBuildingMono = mount;
            if (_mountHqBuildingMono && interactable.BaseInteractableMono == _mountHqBuildingMono)
            {
                _mountHqBuildingMono.ShowCostWithArrow();

                var decreaseCurrency =
                    new Currency(_mountHqBuildingMono.hqBuildingVo.ResourceType, UnitArg.XXX_BIG_NEGATIVE);
                // The null-conditional call reports the change only if the money area has
                // registered a handler.
                HqMoneyAreaController.IncorrectHqTransactionBasedPurchases?.Invoke(decreaseCurrency);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // When the command's own interactable is not a mount building, the field keeps
            // whatever it held.
            if (BaseInteractableMono is not MountHqBuildingMono mountHqBuildingMono)
            {
                return;
            }
            _mountHqBuildingMono = mountHqBuildingMono;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Clearing the reference makes OnUpdate return at once, so a removed command buys
            // nothing.
            _mountHqBuildingMono = null;
        }
    }
}
