/*
 * Fires the HQ nuke at most once per visit to its trigger area. Init or entering the trigger area
 * binds the nuke building. Each update, while the nuke is bound, purchased and not on cooldown,
 * dispatches the button-click and fire signals and then sets the cooldown. Leaving the bound
 * building's zone clears both the cooldown and the binding, so firing again requires leaving and
 * re-entering.
 */
using System.Linq;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Headquarters;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleNukeTriggerAreaInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Runtime.Signals.GameplaySignals gameplaySignals { get; set; }

        private NukeHqBuildingMono _nukeHqBuildingMono;

        private bool _commandCooldown;

        protected override void OnUpdate()
        {
            if (_nukeHqBuildingMono != null && !_commandCooldown && _nukeHqBuildingMono.nukeBuildingVo.IsPurchased)
            {
                // First throws if the HQ holds no nuke building.
                var nukeHqBuildingVo =
                    runtimeHqModel.AllHqBuildings
                        .First(vo => vo.buildingType == BuildingType.NUKE_BUILDING);

                // The click signal goes out before the fire signal, which carries the bound
                // building.
                gameplaySignals.OnNukeButtonClick.Dispatch();
                gameplaySignals.FireNuke.Dispatch(_nukeHqBuildingMono);
                // Without this flag the nuke would be fired on every update for as long as the
                // player stays in the area.
                _commandCooldown = true;
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono == _nukeHqBuildingMono)
            {
                // Resetting the cooldown here is what allows the next visit to fire again.
                _commandCooldown = false;
                _nukeHqBuildingMono = null;
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
            // The nuke of the zone entered is the one fired.
            if (interactable.interactableType == InteractableType.NUKE_TRIGGER_AREA)
                _nukeHqBuildingMono = BaseInteractableMono as NukeHqBuildingMono;
            if (interactable.BaseInteractableMono == _nukeHqBuildingMono)
            {
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // When the command's own interactable is not a nuke building, nothing is bound at
            // init.
            if (BaseInteractableMono is not NukeHqBuildingMono nukeHqBuildingMono)
            {
                return;
            }

            _nukeHqBuildingMono = nukeHqBuildingMono;
        }
    }
}
