using System;
using DG.Tweening;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Handles interaction with an exchanged headquarters building. It keeps the building reference
    /// and the last interaction time.
    /// </summary>
    public class HandleExchangeInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        private Entity.Buildings.ExchangedHqBuildingMono _exchangedHqBuildingMono;
        /// <summary>
        /// Defaults to 0 until an interaction stores a time, so any time comparison starts from
        /// game start.
        /// </summary>
        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            base.OnInteractableExit(interactable);
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
        }
    }
}
