using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Tracks whether the player is inside a healing building zone and when the last heal happened.
    /// </summary>
    public class HandleHealInteractableCommand : BaseOnPlayerInteractableCommand
    {
        private bool _isInHealZone;
        private float _lastHealTime;

        protected override void OnInteractableExit(IInteractable interactable)
        {
            // Only heal areas can end the heal zone. Other exits leave the flag unchanged.
            if (interactable.interactableType != InteractableType.HEAL_AREA) return;

            _isInHealZone = false;
            base.OnInteractableExit(interactable);
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.interactableType != InteractableType.HEAL_AREA) return;

            _isInHealZone = true;
            // Resets the timer on entry, so heal intervals count from the moment of entering, not
            // from an earlier visit.
            _lastHealTime = Time.time;
            base.OnInteractableEnter(interactable);
        }

        protected override void OnUpdate()
        {
            // Outside a heal zone the base update is skipped entirely.
            if (!_isInHealZone) return;
            base.OnUpdate();
            // Each second in the zone heals the player by a tenth of the full health.
            if (Time.time - _lastHealTime < 1f) return;
            _lastHealTime = Time.time;
            playerUnit.Heal(Mathf.Max(1, playerUnit.GetMaxHealth() / 10));
        }
    }
}
