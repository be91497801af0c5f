/*
 * Runs the player's currency exchange while they stand at an exchange area. Enter stores the
 * exchange building. Update calls the exchange transaction at most every 0.1 s, using the
 * building's two points. Exit clears the building only when it is the one stored.
 */
using System;
using DG.Tweening;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;
using Runtime.Definitions;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleExchangeInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        private Entity.Buildings.ExchangedHqBuildingMono _exchangedHqBuildingMono;
        /// <summary>
        /// Not reset on enter, so the first exchange can run on the first update after entry if 0.1
        /// s has passed since the last one. At 60 fps, exchanges come about every sixth frame.
        /// </summary>
        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // While the player stands at the exchange, grey tags turn into yellow ones every tenth
            // of a second.
            if (_exchangedHqBuildingMono == null || Time.time - _lastInteractTime < 0.1f) return;
            _lastInteractTime = Time.time;
            playerModel.PlayerCurrency.ExchangeTransaction(new Data.ValueObject.Wrapper.TransformVo(_exchangedHqBuildingMono.yellowPoint),
                new Data.ValueObject.Wrapper.TransformVo(_exchangedHqBuildingMono.greyPoint), gameplaySignals);
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            base.OnInteractableExit(interactable);
            if (interactable.BaseInteractableMono == _exchangedHqBuildingMono) _exchangedHqBuildingMono = null;
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
            // A mono that is not an exchange building casts to null, which leaves update idle.
            if (interactable.interactableType == InteractableType.EXCHANGE_AREA)
                _exchangedHqBuildingMono = interactable.BaseInteractableMono as Entity.Buildings.ExchangedHqBuildingMono;
        }
    }
}
