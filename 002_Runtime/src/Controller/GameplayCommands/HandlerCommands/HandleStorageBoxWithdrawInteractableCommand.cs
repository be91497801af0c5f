/*
 * Withdraws items from a storage building to the player one unit at a time while the player is in
 * its withdraw zone. Entering binds the storage and stamps the time, each update calls the
 * throttled transfer, and leaving the bound storage unbinds it. A single timestamp throttles both
 * the first transfer after entry and every later one.
 */
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleStorageBoxWithdrawInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }

        private StorageHqBuildingMono _storageHqBuildingMono;

        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            // Runs every frame; the binding and the 0.1 s throttle inside the method decide
            // whether a unit moves.
            TryToGetItemFromStorage(_storageHqBuildingMono, playerModel.PlayerCurrency, new
            {
                command = this
            });
        }


        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                OnStorageGetResourceCompleted(_storageHqBuildingMono);
            }
        }

        /// <summary>
        /// Moves one of the storage's items to the player every tenth of a second.
        /// </summary>
        private void TryToGetItemFromStorage(StorageHqBuildingMono storage, CurrencyVo playerItems, object arguments)
        {
            // A step needs a bound storage and at least 0.1 s since the last stamp. If the player
            // enters at t = 2.00, the first unit moves no earlier than 2.10.
            if (storage == null || UnityEngine.Time.time - _lastInteractTime < 0.1f) return;
            // Stamped before looking for an item, so an empty storage still restarts the wait.
            _lastInteractTime = UnityEngine.Time.time;
            // Takes the first storage currency in list order with a positive amount, so one type
            // is drawn out completely before the next.
            var item = storage.hqBuildingVo.currencyVo.currencies.Find(currency => currency.amount > 0);
            if (item == null) return;
            // The unit is taken from the storage before being credited to the player, one of the
            // same type each step.
            storage.hqBuildingVo.currencyVo.SpendCurrency(item.currencyType, 1, CurrencySource.STORAGE_BOX);
            // The storage's transform is passed along with the unit added to the player.
            playerItems.AddCurrency(item.currencyType, 1, new TransformVo(storage.transform), CurrencySource.STORAGE_BOX);
        }

        /// <summary>
        /// Stamping on entry holds back the first withdrawal for 0.1 s.
        /// </summary>
        private void OnStorageGetResourceStarted(StorageHqBuildingMono storage) => _lastInteractTime = UnityEngine.Time.time;

        private void OnStorageGetResourceCompleted(StorageHqBuildingMono storage) => _storageHqBuildingMono = null;

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            // The storage of the zone entered is the one drawn from.
            if (interactable.interactableType == InteractableType.STORAGE_AREA_WITHDRAW)
                _storageHqBuildingMono = interactable.BaseInteractableMono as StorageHqBuildingMono;
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                OnStorageGetResourceStarted(_storageHqBuildingMono);
            }
        }
    }
}
