using Runtime.Entity.Animations.Flag;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    /// <summary>
    /// Handles the player reaching the enemy flag pole. It holds the flag, level rank and tutorial
    /// state for finishing a section.
    /// </summary>
    public class HandleEnemyFlagInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigData { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private TutorialSignals tutorialSignals { get; set; }

        private FlagPole _flagPole;
        private int _currentLevelRequiredRankToFinish;
        private bool _isThisLastSection;
        /// <summary>
        /// Starts true, so the tutorial counts as already shown unless something resets it to
        /// false.
        /// </summary>
        private bool _hasShownTutorial = true;

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        /// <summary>
        /// As written, this returns true with no enemy check, so any caller treats all enemies as
        /// dead.
        /// </summary>
        private bool AllEnemyUnitsAreDead()
        {
            bool result = true;
            return result;
        }

        protected override void OnInit()
        {
            base.OnInit();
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
