using MVC.Base.Runtime.Impl.Signals;
using MVC.Base.Runtime.Signals;
using Runtime.Managers.Addressables;
using Runtime.Signals;
using Runtime.Signals.Game;
using strange.extensions.mediation.impl;
using UnityEngine;  
using Runtime.Enum.Resources;
using Runtime.Model.AreaUnlock;
using Runtime.Model.Core.Base;
using Runtime.Model.Headquarters;
using Runtime.Model.HeadQuarters;
using Runtime.Model.Player;
using Runtime.Model.Rank;
using Runtime.Model.Upgrades;
using Runtime.Model.Worker;
using Runtime.Signals.Cell;
using Runtime.Signals.Player;
using Runtime.Signals.Worker;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Mediator for the rank-up screen. It receives the view, the headquarters and rank models, and
    /// the screen signals by injection.
    /// </summary>
    public class RankUpgradedScreensMediator : Mediator
    {
        
        
         [Inject] private RankUpgradedScreensView _view { get; set; }
         [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
         [Inject] private IRankDataModel rankDataModel { get; set; }
         [Inject] private ScreenSignals screenSignals { get; set; }
        
        
        private void OnRankUpgraded()
        {
        }

        public override void OnRegister()
        {
            
        }

        public override void OnRemove()
        {
         
        }
        
    }
}
