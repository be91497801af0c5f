using DG.Tweening;
using Redcode.Extensions;
using Runtime.Definitions.Device;
using Runtime.Definitions.Weapons;
using Runtime.Enums;
using Runtime.Game.Extentions;
using Runtime.Game.UIExtentions;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Views.Screens;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Pushes the grey and yellow currency totals into the view on registration and on every
    /// currency change.
    /// </summary>
    public class PlayerCurrencyScreensMediator : Mediator
    {
        [Inject] private PlayerCurrencyScreensView _view { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
   
        
        
        #region Base

        public override void OnRegister()
        {
            modelSignals.CurrencyChanged.AddListener(OnCurrencyChanged);
            // Fills the counters at once; the handler ignores its argument, so null is accepted.
            OnCurrencyChanged(null);
        }

        private void OnCurrencyChanged(ModelSignals.PlayerCurrencyChangeArgs obj)
        {
            var greyCount = playerModel.GetCurrency(CurrencyType.GRAY);
            var yellowCount = playerModel.GetCurrency(CurrencyType.YELLOW);
            _view.UpdateCountGrey(greyCount);
            _view.UpdateCountYellow(yellowCount);
        }

        #endregion
        
        public override void OnRemove()
        {
            // Must pair with the AddListener in OnRegister so no callback reaches a removed view.
            modelSignals.CurrencyChanged.RemoveListener(OnCurrencyChanged);
        }

    }
}
