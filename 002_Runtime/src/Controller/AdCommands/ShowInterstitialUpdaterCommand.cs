/*
 * Shows interstitial ads on a timer. OnInit starts AdRoutine on the shared CoroutineManager. Each
 * pass rereads the last show time, waits a second, and then checks the interval, the section
 * index, the shared timer flag and the no-ads flag. The close callback stops the routine, restores
 * the banner and resets the AdTimerController flags; OnRemove resets the same flags.
 */
using System.Collections;
using Runtime.Controller.GameplayCommands;
using Runtime.Data;
using Runtime.Data.UI.PopupTypes;
using Runtime.Model.IAP;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using WelbeDex.Services;
using WelbeDex.Utilities;
using Garnodor;
using UnityEngine;

namespace Runtime.Controller.AdCommands
{
    public class ShowInterstitialUpdaterCommand:BaseUpdaterCommand
    {
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private IIAPModel IAPModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        
        [Inject]
        private AdSignals adSignals { get; set; }

        /// <summary>
        /// Reloaded from PlayerPrefs on every pass, so a time stored under the same key elsewhere
        /// also counts.
        /// </summary>
        private float _lastInterTime;
        private bool _shouldBeRemoved;
        private Coroutine _coroutine;


        private void CloseCallBack()
        {
            _shouldBeRemoved = true;
            if(!IAPModel.HasNoAdsPurchased())
                adSignals.SetBanner.Dispatch(true);

            // Stopping here ends AdRoutine, so after an interstitial closes, this command shows no
            // further one.
            if (_coroutine != null) ManagerFacade.GetManager<CoroutineManager>().StopCoroutine(_coroutine);

            playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer = true;
            playerModel.RuntimeData.AdTimerController.CoroutineIsBusy = false;
            _coroutine = null;

        }
        
        IEnumerator AdRoutine()
        {
            bool hasClosedAd = false;
            while (true)
            {
                  

                _lastInterTime = PlayerPrefs.GetFloat(AdType.INTERSTITIAL.ToString()) ;
                yield return new WaitForSeconds(1);

                // Example: with a last show stored at 100 and TimeToNextInterAd at 60, a show
                // happens on the first pass after Time.time exceeds 160, if currentSectionIndex
                // has reached GameConstants.AD_SECTION.
                if (Time.time >_lastInterTime + AdManager.Instance.TimeToNextInterAd && runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex >= GameConstants.AD_SECTION&& playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer &&!hasClosedAd && !IAPModel.HasNoAdsPurchased())
                {
                    _shouldBeRemoved = true;
                    Debug.LogError("--> "+Time.time+" "+PlayerPrefs.GetFloat(AdType.INTERSTITIAL.ToString())+" "+AdManager.Instance.TimeToNextInterAd);
                    Debug.LogError("completed in coroutine");
                    // The show time is stored so the next interstitial waits TimeToNextInterAd
                    // again. CloseCallBack brings the banner back and turns the timer on again.
                    PlayerPrefs.SetFloat(AdType.INTERSTITIAL.ToString(), Time.time);
                    AdManager.Instance.ShowInterstitialAd("interstitial_timer", CloseCallBack);
                    adSignals.OnInterShown.Dispatch();

                  
                }
                else
                {
                    _shouldBeRemoved = true;
                }

                
                yield return null;

            }
        }

        protected override void OnInit()
        {
            Start();
        }

        private void Start()
        {
            _coroutine = ManagerFacade.GetManager<CoroutineManager>().StartCoroutine(AdRoutine());
        }

        protected override void OnRemove()
        {
           // Resets the same flags as CloseCallBack, so they end up on and not busy whichever path
           // ends the command.
           if (_coroutine != null) ManagerFacade.GetManager<CoroutineManager>().StopCoroutine(_coroutine);
           playerModel.RuntimeData.AdTimerController.ShouldcalculateTheTimer = true;
           playerModel.RuntimeData.AdTimerController.CoroutineIsBusy = false;
        }
    }
}
