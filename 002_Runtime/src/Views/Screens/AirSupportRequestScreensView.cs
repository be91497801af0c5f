/*
 * Mediator and view for a timed air-support offer screen. On enable, the view drains timerImage
 * from full to empty over visibleFor seconds and then raises OnTimeOut; RewardedClick raises
 * OnRewardedClick. The registered mediator hides the view and dispatches OnAirSupportScreenHidden
 * on either event, and for a click first dispatches OnReleaseStarted. Start also schedules the
 * ring sound four seconds in.
 */
using System.Collections;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens
{
    public class AirSupportRequestScreensMediator: Mediator
    {
        [Inject]
        private AirSupportRequestScreensView _view { get; set; }
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private UISignals uiSignals { get; set; }
        
        private void OnAirSupportSpawned()
        {
            // Release starts before the menu is hidden, so OnReleaseStarted is dispatched ahead of
            // OnAirSupportScreenHidden.
            gameplaySignals.OnReleaseStarted.Dispatch();
            RemoveMenu();
        }

        private void RemoveMenu()
        {
            _view.gameObject.SetActive(false);
            uiSignals.OnAirSupportScreenHidden.Dispatch();
        }

        public override void OnRegister()
        {
            // OnRemove clears OnRewardedClick outright, removing every listener, but removes only
            // this handler from OnTimeOut.
            _view.OnRewardedClick += OnAirSupportSpawned;
            _view.OnTimeOut += RemoveMenu;
        }

        public override void OnRemove()
        {
            _view.OnRewardedClick = null;
            _view.OnTimeOut -= RemoveMenu;
        }
    }
    public class AirSupportRequestScreensView : MVCScreenView
    {
        public UnityAction OnRewardedClick;
        /// <summary>
        /// Raised when the offer runs out without being taken.
        /// </summary>
        public UnityAction OnTimeOut;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private Image timerImage;
        [SerializeField] private AudioSource ringSource;

        /// <summary>
        /// Offer length in seconds, and the divisor for the timer fill.
        /// </summary>
        public float visibleFor;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The countdown restarts on every activation, since OnEnable runs each time the object
            // is enabled.
            StartCoroutine(TimerRoutine());
        }

        /// <summary>
        /// The offer stays for visibleFor seconds while the timer image drains, then runs out.
        /// </summary>
        private IEnumerator TimerRoutine()
        {
            // With visibleFor 5, fill starts at 1 and is 0.5 after 2.5 seconds. If visibleFor is
            // zero, the loop never runs and OnTimeOut fires at once.
            for (var left = visibleFor; left > 0f; left -= Time.deltaTime)
            {
                timerImage.fillAmount = left / visibleFor;
                yield return null;
            }

            // Set explicitly because the last frame's fill is still above zero when the loop
            // exits.
            timerImage.fillAmount = 0f;
            OnTimeOut?.Invoke();
        }

        private IEnumerator RingSoundRoutine()
        {
            yield return new WaitForSeconds(4);
            ringSource.Play();
        }

        protected override void OnDisable()
        {
           
        }

        protected override void Start()
        {
            base.Start();
            // Start runs once per component lifetime, so the ring plays only after the first
            // activation, unlike the timer.
            StartCoroutine(RingSoundRoutine());
        }

        public void RewardedClick()
        {
            OnRewardedClick?.Invoke();
        }
    }
}
