/*
 * Shows the rank-up screen each time gameplay signals a rank upgrade. On register the panel is
 * cleared and the mediator starts listening. Each signal opens the screen, fills the view from the
 * rank data model at the player's rank index, and clears the panel two seconds later through
 * MonoBehaviour.Invoke.
 */
using MVC.Base.Runtime.Impl.Signals;
using MVC.Base.Runtime.Signals;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;  
using Runtime.Constants;
using Runtime.Extensions;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model.Rank;

namespace Runtime.Views.Screens
{
    public class RankUpgradedScreensMediator : Mediator
    {
        
        
         [Inject] private RankUpgradedScreensView _view { get; set; }
         [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
         [Inject] private IRankDataModel rankDataModel { get; set; }
         [Inject] private ScreenSignals screenSignals { get; set; }
         [Inject] private IPlayerModel playerModel { get; set; }
         [Inject] private GameplaySignals gameplaySignals { get; set; }
        
        
        /// <summary>
        /// Opens the screen with the new rank beside the previous one, and closes it two seconds later.
        /// </summary>
        private void OnRankUpgraded()
        {
            // The index is read after the upgrade, so it already points at the new rank. For index
            // 3, sprites 3 and 2 are shown and names 3 and 4 are passed to the view.
            var index = playerModel.playerRankIndex;
            screenSignals.Open(GameScreens.RankUpgraded);
            _view.UpdateRanks(rankDataModel.GetRankSprite(index), rankDataModel.GetRankSprite(index - 1));
            _view.UpdateRankNames(rankDataModel.GetRankName(index), rankDataModel.GetRankName(index + 1));
            // Each rank-up schedules its own close, so two rank-ups within two seconds clear the
            // panel twice.
            Invoke(nameof(CloseScreen), 2f);
        }

        private void CloseScreen()
        {
            screenSignals.DispatchClearPanel(GameScreens.RankUpgraded);
        }

        public override void OnRegister()
        {
            // Shown around a rank-up only.
            CloseScreen();
            gameplaySignals.OnRankUpgraded.AddListener(OnRankUpgraded);
        }

        public override void OnRemove()
        {
            gameplaySignals.OnRankUpgraded.RemoveListener(OnRankUpgraded);
        }
        
    }
}
