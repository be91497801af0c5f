using MVC.Base.Runtime.Concrete.Context;
using Runtime.Context;
using Runtime.Model.IAP;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.Purchasing;
using WelbeDex.Utilities;
using WelbeDex.Services;
using System.Collections.Generic;

namespace Runtime.Context
{
    public class GameContext : MVCContext
    {
        private GameSignals _gameSignals;
        private IAPSignals _IAPSignals;
        private IIAPModel _iapModel;
        protected override void mapBindings()
        {
            
        }

        public override void Launch()
        {
            
        }

        public override void OnRemove()
        {
           
        }

       

        void AndroidPurchasesRestored(List<Product> products)
        {
            
            // This string marks Firebase as not yet set up, so it is initialized before restored
            // purchases are handled.
            if (ManagerFacade.GetManager<RunFirebaseManager>().FirebaseInstanceId == "Firebase Null")
            {
                ManagerFacade.GetManager<RunFirebaseManager>().Initialize();
            }

            // A null list returns before any model change or signal.
            if (products == null)
                return; // invalid params

            // Resolved from the injection binder on first use and kept after that.
            _IAPSignals ??= injectionBinder.GetInstance<IAPSignals>();
            _iapModel ??= injectionBinder.GetInstance<IIAPModel>();
            _iapModel.SetNoAdsPurchased(false);
            


            // Dispatched after HasNoAds is written, so listeners see the new value.
            _IAPSignals.UpdatedPurchases.Dispatch();
        }
        
        
        
        
        
        
        
        public void OnApplicationPause(bool isPaused)
        {
 
        }
        
        public void OnApplicationQuit()
        {

            
        }
    }
    
   
}
