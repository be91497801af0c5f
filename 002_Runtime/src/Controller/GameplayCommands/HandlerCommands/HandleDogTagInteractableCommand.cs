using System.Collections.Generic;
using Runtime.Entity.Interaction;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Player;
using Runtime.Signals;
using Object = UnityEngine.Object;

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
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }
    }
}
