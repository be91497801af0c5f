/*
 * Connects the rate-us view to the game's signals. The view's rating is forwarded on
 * UISignals.RateUs. Closing both dispatches HideScreens for the rate-us screen and sends a
 * ScreenCloseSignal for it.
 */
using MVC.Base.Runtime.Impl.Signals;
using MVC.Base.Runtime.Signals;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;  
using Runtime.Constants;
using Runtime.Model.IAP;
using Runtime.Model.Player;

namespace Runtime.Views.Screens
{
    public class RateUsScreensMediator : Mediator
    {
        
        
        [Inject] private RateUsScreensView _view { get; set; }
        [Inject] private UISignals UISignals { get; set; }
        [Inject] private ScreenSignals ScreenSignals { get; set; }
        
         private void OnRateAction(int star)
         {
             print(star +" YILDIZ");
             UISignals.RateUs.Dispatch(star);
         }

         private void OnCloseAction()
         {
             UISignals.HideScreens.Dispatch(new[] { GameScreens.RateUs });

             CloseScreen();
         }

         private void CloseScreen()
         {
             ScreenSignals.Send(new ScreenCloseSignal(GameScreens.RateUs));
         }
        
        
        
        public override void OnRegister()
        {
            _view.OnRate += OnRateAction;
            _view.OnClose += OnCloseAction;
            // The handlers are attached first, so the view's buttons report to this mediator from
            // their first press. Each call to Init adds another set of button listeners.
            _view.Init();
        }

        public override void OnRemove()
        {
            _view.OnRate -= OnRateAction;
            _view.OnClose -= OnCloseAction;
            
        }
    }
}
