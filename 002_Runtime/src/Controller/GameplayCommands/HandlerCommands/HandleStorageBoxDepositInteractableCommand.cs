/*
 * Deposits the player's items into a storage building one unit at a time while the player is in
 * its deposit zone. Entering binds the storage and stamps the time. Each update calls the
 * throttled transfer, and leaving the bound storage unbinds it so that updates do nothing. The
 * timestamp is shared by entry and transfers and acts as the single throttle.
 */
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleStorageBoxDepositInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }

        private StorageHqBuildingMono _storageHqBuildingMono;

        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            // Runs every frame; the method itself decides, from the binding and the timestamp,
            // whether anything moves.
            TryToPutResourceIntoStorage(_storageHqBuildingMono, playerModel.PlayerCurrency, new
            {
                command = this
            });
        }


        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                OnStoragePutResourceCompleted(_storageHqBuildingMono);
            }
        }

        /// <summary>
        /// Moves one of the player's items into the storage every tenth of a second, until the storage is full.
        /// </summary>
        private void TryToPutResourceIntoStorage(StorageHqBuildingMono storage, CurrencyVo playerItems, object arguments)
        {
            // A step needs a bound storage and at least 0.1 s since the last stamp. If the player
            // enters at t = 5.00, the first unit can move at 5.10 and the next no sooner than 0.1
            // s after that.
            if (storage == null || UnityEngine.Time.time - _lastInteractTime < 0.1f) return;
            // The stamp is taken before the item and capacity checks, so even an attempt that
            // moves nothing restarts the 0.1 s wait.
            _lastInteractTime = UnityEngine.Time.time;
            // Picks the first currency in list order with a positive amount, so one item type is
            // emptied before the next starts.
            var item = playerItems.currencies.Find(currency => currency.amount > 0);
            if (item == null || storage.isCapacityFull) return;
            // Exactly one unit of that type goes from the player's currency into the storage's
            // currency vo.
            playerItems.VisualTransaction(storage.hqBuildingVo.currencyVo, item.currencyType, 1, CurrencySource.STORAGE_BOX);
        }

        /// <summary>
        /// Stamping on entry delays the first deposit by 0.1 s after the player steps in.
        /// </summary>
        private void OnStoragePutResourceStarted(StorageHqBuildingMono storage) => _lastInteractTime = UnityEngine.Time.time;

        private void OnStoragePutResourceCompleted(StorageHqBuildingMono storage) => _storageHqBuildingMono = null;

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            // The storage of the zone entered is the one filled.
            if (interactable.interactableType == InteractableType.STORAGE_AREA_DEPOSIT)
                _storageHqBuildingMono = interactable.BaseInteractableMono as StorageHqBuildingMono;
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                OnStoragePutResourceStarted(_storageHqBuildingMono);
            }
        }
    }
}
