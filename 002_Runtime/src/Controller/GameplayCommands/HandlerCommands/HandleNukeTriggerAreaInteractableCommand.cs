using System.Linq;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Headquarters;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Fires the nuke when the player enters its zone after it has been purchased.
    /// </summary>
    public class HandleNukeTriggerAreaInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        private NukeHqBuildingMono _nukeHqBuildingMono;

        /// <summary>
        /// Makes the lock-on run once per visit. It is cleared when the player leaves, so the next
        /// entry fires again.
        /// </summary>
        private bool _commandCooldown;

        protected override void OnUpdate()
        {
            if (!_commandCooldown && _nukeHqBuildingMono.NukeHqBuildingVo.IsPurchased)
            {
                // First throws if the collected list holds no Nuke building.
                var tentHqBuildingVos =
                    runtimeHqModel.CollectedHqBuildingVoList
                        .First(vo => vo.HqBuildingType == HqBuildingType.Nuke);

                _nukeHqBuildingMono.OnAttackLockOn(tentHqBuildingVos);
                _commandCooldown = true;
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _nukeHqBuildingMono)
            {
                _commandCooldown = false;
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _nukeHqBuildingMono)
            {
            }
        }

        protected override void OnInit()
        {
            if (BaseInteractableMono is not NukeHqBuildingMono nukeHqBuildingMono)
            {
                return;
            }

            // Binds only to a nuke building. For any other building the field stays null.
            _nukeHqBuildingMono = nukeHqBuildingMono;
        }
    }
}
