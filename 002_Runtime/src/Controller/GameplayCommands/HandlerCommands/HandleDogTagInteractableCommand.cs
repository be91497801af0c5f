using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Interaction;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Utility;
using Object = UnityEngine.Object;
using Runtime.Definitions;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Forwards player interactions to the base command. This handler's own state is a FIFO queue
    /// of collected currencies.
    /// </summary>
    public class HandleDogTagInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        /// <summary>
        /// Queue keeps currencies in the order they were interacted with, so the first one
        /// collected is dequeued first.
        /// </summary>
        private Queue<StackableCurrency> _currenciesInteracted = new Queue<StackableCurrency>();

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
            // A dog tag the player touches is queued once to be collected, while it lies tagged
            // collectable (a tag handed on to the dispenser is cleared of it).
            if (interactable is not StackableCurrency currency || currency.disableInteraction || !currency.CompareTag(Tags.Tag_Collectable)) return;
            currency.disableInteraction = true;
            _currenciesInteracted.Enqueue(currency);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // One queued tag a frame goes into the player's currency (from where it lay) and off the
            // ground, free to be dropped and taken again.
            if (_currenciesInteracted.Count == 0) return;
            var currency = _currenciesInteracted.Dequeue();
            playerModel.PlayerCurrency.AddCurrency(currency.currencyType, 1, new TransformVo(currency.transform), CurrencySource.GROUND);
            currency.disableInteraction = false;
            gameplaySignals.CurrencyRemovedFromGround.Dispatch(currency);
            gameplaySignals.RemoveCurrency.Dispatch(currency);
        }
    }
}
