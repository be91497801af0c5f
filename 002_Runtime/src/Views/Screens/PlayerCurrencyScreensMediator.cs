/*
 * Keeps the two dog-tag counters on the currency view in step with the player model. On register
 * it subscribes to the currency-changed signal and fills the view once. Each change reads both
 * amounts from the model instead of from the signal's arguments.
 */
using DG.Tweening;
using Runtime.Enums;
using Runtime.Game.Extensions;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Views.Screens;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Screens
{
    public class PlayerCurrencyScreensMediator : Mediator
    {
        [Inject] private PlayerCurrencyScreensView _view { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
   
        
        
        #region Base

        public override void OnRegister()
        {
            modelSignals.OnPlayerCurrencyChanged.AddListener(OnCurrencyChanged);
            // Fills the counters at once; the handler ignores its argument, so a default one is passed.
            OnCurrencyChanged(default);
        }

        private void OnCurrencyChanged(ModelSignals.PlayerCurrencyChangeArgs changeArgs)
        {
            var greyCount = playerModel.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY);
            var yellowCount = playerModel.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_YELLOW);
            var wasAtMaxCapacity = _view.IsAtMaxCapacity;
            _view.UpdateCountGrey(greyCount);
            _view.UpdateCountYellow(yellowCount);
            // The max-capacity signal fires only on the edge from not full to full, so further
            // changes while full don't dispatch it again. The flag is read before both updates
            // because each update recomputes it.
            if (!wasAtMaxCapacity && _view.IsAtMaxCapacity) modelSignals.OnPlayerCurrencyMaxCapacity.Dispatch();
        }

        #endregion
        
        public override void OnRemove()
        {
            modelSignals.OnPlayerCurrencyChanged.RemoveListener(OnCurrencyChanged);
        }

    }
}
