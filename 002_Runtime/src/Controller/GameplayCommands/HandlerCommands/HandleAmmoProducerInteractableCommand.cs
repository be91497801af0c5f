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
            // Drawing happens only when the building's raycast within 1.5 units gives a result of
            // -0.15 or lower; any other result skips this frame.
            if (_ammoHqBuildingMono != null && _ammoHqBuildingMono.TryNonAllocRaycast(out var result, 1.5f,
                    StaticData.ObstacleLayerMask) && result <= -.15f)
            {
                var time = Time.time;
                var interval = TempVariables.AmmoStackDrawInterval;
                
                // Time-gated: with an interval of 0.2, a draw at t=3.0 blocks the next one until
                // t>=3.2.
                if (time - _lastDrawTime >= interval)
                {
                    _lastDrawTime = time;
                    var ammoBuildingVo = _ammoHqBuildingMono.ammoBuildingVo;

                    // A single-combat building facing a player without grey tags is turned off and
                    // takes nothing.
                    if (!_ammoHqBuildingMono.IsMultiCombat && playerModel.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY) <= 0)
                    {
                        _ammoHqBuildingMono.IsActive = false;
                        return;
                    }
                    
                    // A building holding its level's full load of tags stops the draw, but the
                    // timer has already been reset, so the next attempt waits a full interval.
                    if (ammoBuildingVo.buildingCurrency >=
                        _ammoHqBuildingMono.maxTagCapacity[ammoBuildingVo.HqLevel]) return;

                    // Each draw moves one of the player's grey tags into the building, flying
                    // from the player.
                    playerModel.PlayerCurrency.SpendCurrency(CurrencyType.DOG_TAG_GREY, 1, CurrencySource.AMMO_PRODUCER);
                    _ammoHqBuildingMono.TempAddGreyTag(new TransformVo(playerUnit.transform));
                }
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is AmmoHqBuildingMono ammoHqBuildingMono)
            {
                _ammoHqBuildingMono = null;
                // Resetting to zero makes the first draw on the next entry happen right away.
                _lastDrawTime = 0f;
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is AmmoHqBuildingMono ammoHqBuildingMono
                && interactable.interactableType == InteractableType.AMMO_PRODUCE_AREA)
            {
                _ammoHqBuildingMono = ammoHqBuildingMono;
                // The building is turned off on entry while the player is drawing from it.
                _ammoHqBuildingMono.IsActive = false;
            }
        }
    }
}
