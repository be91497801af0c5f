using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Moves resources between the player and a storage building while the player is in its zone.
    /// </summary>
    public class HandleStorageBoxDepositInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }

        private StorageHqBuildingMono _storageHqBuildingMono;

        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            // Runs every update. The anonymous object carries this command to the shared storage
            // helper.
            TryToGetItemFromStorage(_storageHqBuildingMono, playerModel.resourceRuntimeItems, new
            {
                command = this
            });
        }


        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                // Closes the session opened on enter. Both calls use the same storage building.
                OnStoragePutResourceCompleted(_storageHqBuildingMono);
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _storageHqBuildingMono)
            {
                OnStoragePutResourceStarted(_storageHqBuildingMono);
            }
        }
    }
}
