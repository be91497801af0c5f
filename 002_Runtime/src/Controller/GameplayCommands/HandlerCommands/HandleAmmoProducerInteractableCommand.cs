/*
 * Moves tags from the player's attachable stack into an ammo HQ building while the player stays in
 * its produce area. Entering sets the building as the one served, points its production stack at
 * the player's stack and turns the building on. Each update then moves at most one tag per draw
 * interval into the building's player-collectable stack. Leaving clears the building, so updates
 * stop.
 */
using DG.Tweening;
using MVC.Base.Runtime.Extensions;
using Runtime.Static;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Entity.Mounts;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Runtime.Entity.Stack;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Hands the player's grey tags to the ammo HQ building at fixed intervals while the player
    /// stands in its AMMO_PRODUCE_AREA.
    /// </summary>
    public class HandleAmmoProducerInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }

        private AmmoHqBuildingMono _ammoHqBuildingMono;
        private float _lastDrawTime;

        protected override void OnUpdate()
        {
            // Drawing needs the building's TryNonAllocRaycast over 1.5 units on the obstacle layer
            // to succeed with a result no greater than -0.15.
            if (_ammoHqBuildingMono != null && _ammoHqBuildingMono.TryNonAllocRaycast(out var result, 1.5f,
                    StaticData.ObstacleLayerMask) && result <= -.15f)
            {
                var time = Time.time;
                var interval = TempVariables.AmmoStackDrawInterval;
                
                // Throttles to one draw per interval. With an interval of 0.2 and a last draw at
                // 1.0, a frame at 1.15 does nothing and a frame at 1.2 draws.
                if (time - _lastDrawTime >= interval)
                {
                    _lastDrawTime = time;
                    var attachedPlayerCollectableStack = _ammoHqBuildingMono.AttachedPlayerCollectableStack;
                    var attachedProductionStack = _ammoHqBuildingMono.AttachedProductionStack;

                    // A single-combat building is switched off once the player's stack runs out.
                    if (!_ammoHqBuildingMono.IsMultiCombat && !attachedProductionStack.Collectables.HasAny())
                    {
                        _ammoHqBuildingMono.IsActive = false;
                        return;
                    }
                    
                    // A full building stack skips this interval, and the next check comes one
                    // interval later.
                    if (attachedPlayerCollectableStack.Count >=
                        attachedPlayerCollectableStack.Capacity) return;
                    // A multi-combat building stays on, but an empty production stack has nothing to draw.
                    if (!attachedProductionStack.Collectables.HasAny()) return;

                    var drawnTag = attachedProductionStack.DrawStack();

                    // The attach animation lasts one draw interval, so it ends just as the next
                    // draw can begin.
                    attachedPlayerCollectableStack.AttachWithAnimation(new[]{drawnTag},interval);

                    // The player's first stack item is removed and its orbit visual is destroyed.
                    playerModel.PlayerAttachableStack.Collectables.RemoveFirstItem(out var item);
                    item.OrbitCollectableMono.Destroy();
                }
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is AmmoHqBuildingMono ammoHqBuildingMono)
            {
                _ammoHqBuildingMono = null;
                // Resetting to zero lets the first update after re-entry draw at once, as soon as
                // Time.time has passed one interval, instead of waiting out the old interval.
                _lastDrawTime = 0f;
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is AmmoHqBuildingMono ammoHqBuildingMono
                && interactable.interactableType == InteractableType.AMMO_PRODUCE_AREA)
            {
                _ammoHqBuildingMono = ammoHqBuildingMono;
                _ammoHqBuildingMono.AttachedProductionStack = playerModel.PlayerAttachableStack;
                // The building is turned on on entry while the player is drawing into it.
                _ammoHqBuildingMono.IsActive = true;
            }
        }
    }
}
