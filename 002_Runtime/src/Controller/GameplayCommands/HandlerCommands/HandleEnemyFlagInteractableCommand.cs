/*
 * Lets the player capture an enemy flag. Entering an enemy flag area records its pole. Each update
 * then advances the pole's animation while every enemy is dead and the player's rank is high
 * enough, and ends the section or the level once the animation is nearly full. Init reads the rank
 * the level requires and whether the capture tutorial is still due.
 */
using Runtime.Entity.Animations.Flag;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Definitions;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleEnemyFlagInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigData { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private TutorialSignals tutorialSignals { get; set; }
        [Inject] private Model.TutorialModel.ITutorialModel tutorialModel { get; set; }

        /// <summary>
        /// Set while the player stands in an enemy flag area; null otherwise, or once the flag is
        /// captured.
        /// </summary>
        private FlagPole _flagPole;
        private int _currentLevelRequiredRankToFinish;
        private bool _isThisLastSection;
        /// <summary>
        /// Starts true so the tutorial stays off until OnInit decides whether it is due.
        /// </summary>
        private bool _hasShownTutorial = true;

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Once the section's enemies are all dead, the capture tutorial shows, once.
            if (!_hasShownTutorial && AllEnemyUnitsAreDead())
            {
                _hasShownTutorial = true;
                tutorialSignals.ShowCaptureFlagTutorial.Dispatch();
            }

            // The flag is taken while the player stands at it, with every enemy dead and the rank
            // the level asks for; then the section, or on the last one the level, is won.
            if (_flagPole == null || !AllEnemyUnitsAreDead() || playerModel.playerRankIndex < _currentLevelRequiredRankToFinish) return;
            // Reaching here needs a rank index at least equal to the required one: with 3
            // required, an index of 2 has already returned above. The pole advances on every such
            // frame, and the capture ends once its progress reaches 0.97.
            _flagPole.FlagPoleAnimationUpdate(1f);
            if (_flagPole.animProgress < 0.97f) return;
            _flagPole.PlaySuccessParticles();
            // Clearing the pole makes the success fire only once, even if the player keeps
            // standing at the flag.
            _flagPole = null;
            if (_isThisLastSection) levelSignals.LevelSuccess.Dispatch();
            else levelSignals.OnSectionComplete.Dispatch();
        }

        private bool AllEnemyUnitsAreDead()
        {
            return runtimeLevelDataModel.runtimeLevelDataVo.allEnemyUnitsAreDead;
        }

        protected override void OnInit()
        {
            base.OnInit();
            _currentLevelRequiredRankToFinish = levelConfigData.GetLevelCycled(playerModel.currentLevelIndex).requiredRankToFinishLevel;
            // The first level shows the capture tutorial until its completion is recorded.
            _hasShownTutorial = !playerModel.IsTutorial || tutorialModel.HasTutorialCompletedForLevel(TutorialType.SHOW_FLAG, playerModel.currentLevelIndex);
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            base.OnInteractableExit(interactable);
            if (interactable.interactableType == InteractableType.ENEMY_FLAG) _flagPole = null;
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            base.OnInteractableEnter(interactable);
            if (interactable.interactableType != InteractableType.ENEMY_FLAG) return;
            _flagPole = interactable.GetGameObject().GetComponentInChildren<FlagPole>();
            var levelDataVo = runtimeLevelDataModel.runtimeLevelDataVo;
            // A level with no per-section enemy counts is treated as being on its last section, so
            // a capture there wins the level.
            _isThisLastSection = levelDataVo.enemyCountPerSection == null || levelDataVo.isThisLastSection;
        }
    }
}
