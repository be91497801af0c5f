using JetBrains.Annotations;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public partial class HandleMountPurchaseInteractableCommand : BaseOnPlayerInteractableCommand
    {
        /// <summary>
        /// Buys a mount when the player stands in the mount building's zone and can cover its
        /// price.
        /// </summary>
        [Inject] private IPlayerModel playerModel { get; [UsedImplicitly] set; }
        [Inject] private MountSignals mountSignals { get; set; }

        private MountHqBuildingMono _mountHqBuildingMono;

        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            // The price shown to the player comes from GetPriceResult. The amount checked against
            // the player's funds is the first entry of the upgrade price list.
            var mountPurchaseCurrencyVo = new CurrencyVo(_mountHqBuildingMono.HqBuildingVo.ResourceType,
                (int)_mountHqBuildingMono.GetPriceResult());
            int mountPrice = _mountHqBuildingMono.HqBuildingVo.BuildingUpgradePriceList[0];

            var canPurchase = TryToCoverPurchasePrice(mountPurchaseCurrencyVo, mountPrice);

            // The purchase signal also fires when the mount is already bought, so it keeps firing
            // on every update while the player stays.
            if (canPurchase || _mountHqBuildingMono.HqBuildingVo.IsPurchased)
            {
                OnMountPurchased();
            }
        }

        private void OnMountPurchased()
        {
            mountSignals.MountPurchased?.Invoke();
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _mountHqBuildingMono)
            {
                var currentTime = UnityEngine.Time.time;
                var timeSinceLastInteract = currentTime - _lastInteractTime;

                // Peek on an empty Stack throws, so the count is checked first. The coin text is
                // only reset once hqDeliverTime has passed since _lastInteractTime.
                if (
                    _mountHqBuildingMono._playerHoldingCoinTextPool.Stack.Count > 0 &&
                    timeSinceLastInteract >= playerModel.hqDeliverTime
                )
                {
                    _mountHqBuildingMono._playerHoldingCoinTextPool.Stack.Peek().SetValue("0", 0);
                }

                OnBuildingPurchaseFinished(interactable);
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _mountHqBuildingMono)
            {
                _mountHqBuildingMono.ShowCostWithArrow();

                var decreaseCurrency =
                    new Currency(_mountHqBuildingMono.HqBuildingVo.ResourceType, UnitArg.XXX_BIG_NEGATIVE);
                HqMoneyAreaController.IncorrectHqTransactionBasedPurchases?.Invoke(decreaseCurrency);
            }
        }

        protected override void OnInit()
        {
            // Binds only to a mount building. For any other building the field stays null.
            if (BaseInteractableMono is not MountHqBuildingMono mountHqBuildingMono)
            {
                return;
            }
            _mountHqBuildingMono = mountHqBuildingMono;
        }

        protected override void OnRemove()
        {
            _mountHqBuildingMono = null;
        }
    }
}
