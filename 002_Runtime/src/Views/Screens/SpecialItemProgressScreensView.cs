/*
 * Drives the special-item panel: it picks which of the nuke, plane and drop-box groups to show
 * from a remote setting, shows countdowns with fill bars, and forwards button clicks through
 * assignable callbacks. Awake first hides the groups the setting excludes, then shrinks the active
 * children of this object, apart from the first, to zero scale. When a nuke or plane becomes
 * ready, a coroutine grows them back one by one. The ready flags keep repeated ready reports from
 * restarting that animation, while a not-ready report hides the group and the whole screen and
 * clears the flag. A remaining time of zero or less is what marks an item ready.
 */
using System.Collections;
using MVC.Base.Runtime.Abstract.View;
using Shapes;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class SpecialItemProgressScreensView : BaseMVCScreenView
    {
        /// <summary>
        /// Callbacks raised by the click methods at the end of the class; each is invoked only when
        /// assigned.
        /// </summary>
        public UnityAction OnRewardedPlaneClick;
        public UnityAction OnReadyPlaneClick;
        public UnityAction OnRewardedNukeClick;
        public UnityAction OnReadyNukeClick;
        public UnityAction OnDropBoxRewardedClick;
        /// <summary>
        /// Cleared in OnDisable, so it is false again whenever the view is next enabled.
        /// </summary>
        public bool disableClicking = false;

        [Header("Top panel")]
        public Image[] CapacityStatesImage;
        public TextMeshProUGUI[] CapacityTexts;
        public TextMeshProUGUI TopCoinText;
        public Image TopQueuedPlaneSprite, TopReadyPlaneSprite, TopQueuedNukeSprite, TopReadyNukeSprite;
        public Image InGameReadyPlaneMask, InGameReadyNukeMask;
        public GameObject TopExportHqView, TopPlaneVertical, NukeSpoonHolder, TopControlPanel;
        public GameObject NukePanelConnectionLine, PanelPlaneConnectionLine;
        public Button ReadyPlaneButton, ReadyNukeButton, BuyPlaneButton, BuyNukeButton;
        public ParticleSystem BuyPlaneButtonParticleSystem, BuyNukeButtonParticleSystem;
        public RewardedHandler PlaneRewardedHandler, NukeRewardedHandler;
        public DropBoxView DropBoxView;

        [SerializeField] private GameObject nukeRoot;
        [SerializeField] private GameObject airplaneRoot;
        [SerializeField] private GameObject dropBoxRoot;
        [SerializeField] private TextMeshProUGUI nukeRemainingTimer;
        [SerializeField] private TextMeshProUGUI planeRemainingTimer;
        [SerializeField] private Image nukeRewardedTimerFill;
        [SerializeField] private Image planeRewardedTimerFill;

        /// <summary>
        /// The screen's own CanvasGroup, fetched in Awake; its alpha shows or hides the whole panel
        /// and is also changed by SetNukeReady and SetPlaneReady.
        /// </summary>
        private CanvasGroup _canvas;

        /// <summary>
        /// Set by the first ready report and cleared by a not-ready one, so the grow animation
        /// starts once per ready period.
        /// </summary>
        private bool _hasSetNukeReady;
        private bool _hasPlaneReady;

        /// <summary>
        /// -1 matches none of the handled values, so the first call of AutoFindCorrectButtonsForAb
        /// applies the layout unless the setting itself is -1.
        /// </summary>
        private int _currentAb = -1;

        /// <summary>
        /// The last countdowns passed in, kept as floats for the fill ratio.
        /// </summary>
        private float _remainingTimeToNuke;
        private float _remainingTimeToPlane;


        /// <summary>
        /// Read from the remote setting on each call rather than cached here.
        /// </summary>
        private int GetAb()
        {
            return RemoteArguments.SelectedSpecialItemAb;
        }

        private void AutoFindCorrectButtonsForAb()
        {
            var ab = GetAb();

            // ignore if no changes needed
            if (ab == _currentAb)
                return;


            // hide all buttons before setting current ab
            nukeRoot.gameObject.SetActive(false);
            // Every root is hidden first so switching layouts leaves no group from the old one
            // visible; a value outside 1 to 4 leaves all three hidden with the screen still
            // visible.
            airplaneRoot.gameObject.SetActive(false);
            dropBoxRoot.gameObject.SetActive(false);

            switch (ab)
            {
                case 1: // both plane and nuke
                    nukeRoot.gameObject.SetActive(true);
                    airplaneRoot.gameObject.SetActive(true);
                    break;
                case 2: // only nuke
                    nukeRoot.gameObject.SetActive(true);
                    break;
                // Values 3 and 4 both show only the drop box, and the check below then hides the
                // screen's canvas for them.
                case 3:
                    dropBoxRoot.gameObject.SetActive(true);
                    break;
                case 4:
                    dropBoxRoot.gameObject.SetActive(true);
                    break;
            }

            // Stored so the early return above skips the whole method until the setting changes.
            _currentAb = ab;

            // if there are no plane or nuke buttons then hide this screen totally
            if (_currentAb == 3 || _currentAb == 4)
            {
                // Alpha zero with interaction off hides the panel and stops its controls
                // responding while the object stays active.
                _canvas.alpha = 0f;
                _canvas.interactable = false;
            }
            else
            {
                _canvas.alpha = 1f;
                _canvas.interactable = true;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Must be fetched before AutoFindCorrectButtonsForAb, which writes to its alpha.
            _canvas = GetComponent<CanvasGroup>();
            AutoFindCorrectButtonsForAb();

            // Runs after the layout is chosen, so groups just hidden are inactive and keep their
            // scale; only visible children shrink to zero, ready for the grow coroutine.
            foreach (Transform child in transform)
            {
                // ignore the first child
                if (child.GetSiblingIndex() == 0)
                    continue;

                // Ignore inactive ones
                if (child.gameObject.activeInHierarchy == false)
                    continue;

                child.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Grows each non-first child back to its full scale, one child after another, easing 5%
        /// of the remaining gap per frame.
        /// </summary>
        private IEnumerator Ab2_Hide_And_Show()
        {
            foreach (Transform child in transform)
            {
                // ignore the first child
                if (child.GetSiblingIndex() == 0)
                    continue;

                // if it's already shown then skip it
                if (child.localScale == Vector3.one)
                    continue;

                // Setup the target: the full size that Awake shrank it from
                var target = Vector3.one;

                // make it zero
                child.localScale = Vector3.zero;

                // lerp it to it's normal size
                while (child.localScale.x < target.x * 0.99f)
                {
                    // Each frame closes 5% of the gap: from zero the scale goes to 0.05, then
                    // 0.0975, and after n frames to 1 - 0.95^n, passing 0.99 after about 90 frames
                    // before the snap to full size below.
                    child.localScale = Vector3.Lerp(child.localScale, target, 0.05f);
                    yield return null;
                }

                // ensure it's right size
                child.localScale = target;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            disableClicking = false;
        }

        public void SetDropBoxEnabled(bool isEnabled)
        {
            // Only toggles the group's active state, without touching the screen's canvas or the
            // remembered layout.
            dropBoxRoot.SetActive(isEnabled);
        }

        public void SetNukeEnabled(bool isEnabled)
        {
            // Like SetDropBoxEnabled, this leaves the ready flag as it was, so a later
            // SetNukeReady(true) may still return early.
            nukeRoot.SetActive(isEnabled);
        }

        public void SetPlaneEnabled(bool isEnabled)
        {
            airplaneRoot.SetActive(isEnabled);
        }

        public void SetNukeReady(bool isReady)
        {
            // Looked up on each call among the nuke group's children.
            var canvas = nukeRoot.GetComponentInChildren<CanvasGroup>();

            if (isReady == false)
            {
                // Not ready hides the whole screen as well as the nuke group, and clears the flag
                // so the next ready report animates again.
                _canvas.alpha = 0f;
                canvas.alpha = 0f;
                canvas.interactable = false;
                nukeRoot.SetActive(false);
                _hasSetNukeReady = false;
                return;
            }

            // don't redo it
            if (_hasSetNukeReady == true)
                return;


            // A repeated ready report returns above, so the coroutine below starts once per ready
            // period even if zero is reported again and again.
            _canvas.alpha = 1f;
            canvas.alpha = 1f;
            canvas.interactable = true;
            nukeRoot.SetActive(true);
            _hasSetNukeReady = true;

            // The coroutine grows each non-first child that is not at full scale, including those
            // shrunk in Awake.
            StartCoroutine(Ab2_Hide_And_Show());
        }

        public void SetPlaneReady(bool isReady)
        {
            // Mirrors SetNukeReady for the plane group with its own flag; a not-ready plane also
            // hides the whole screen.
            var canvas = airplaneRoot.GetComponentInChildren<CanvasGroup>();

            if (isReady == false)
            {
                _canvas.alpha = 0f;
                canvas.alpha = 0f;
                canvas.interactable = false;
                airplaneRoot.SetActive(false);
                _hasPlaneReady = false;
                return;
            }

            // don't redo it
            if (_hasPlaneReady == true)
                return;

            _canvas.alpha = 1f;
            canvas.alpha = 1f;
            canvas.interactable = true;
            airplaneRoot.SetActive(true);
            _hasPlaneReady = true;

            StartCoroutine(Ab2_Hide_And_Show());
        }

        public void SetNukeRemainingTime(int time)
        {
            // Zero or below marks the nuke ready; otherwise the text shows whole seconds and the
            // fill grows as time runs out. If the interval were 30 and 12 seconds remained, the
            // text would read 12s and the fill would be 1 - 12/30 = 0.6.
            _remainingTimeToNuke = time;

            // if resources are enough so make the time zero
            if (_remainingTimeToNuke <= 0)
            {
                SetNukeReady(true);
                nukeRemainingTimer.SetText("0");
                nukeRewardedTimerFill.fillAmount = 0;
            }
            else
            {
                nukeRemainingTimer.SetText($"{Mathf.CeilToInt(_remainingTimeToNuke)}s");
                nukeRewardedTimerFill.fillAmount = 1f -
                                                   (_remainingTimeToNuke / RemoteArguments.SpecialItemGiftInterval);
            }

            if (_remainingTimeToNuke <= 0)
                SetNukeReady(true);
        }

        public void SetPlaneRemainingTime(int time)
        {
            // Same as the nuke countdown but for the plane group; at zero the text shows 0 and the
            // fill is emptied rather than filled.
            _remainingTimeToPlane = time;

            // if resources are enough so make the time zero
            if (_remainingTimeToPlane <= 0)
            {
                SetPlaneReady(true);
                planeRemainingTimer.SetText("0");
                planeRewardedTimerFill.fillAmount = 0;
            }
            else
            {
                planeRemainingTimer.SetText($"{Mathf.CeilToInt(_remainingTimeToPlane)}s");
                planeRewardedTimerFill.fillAmount = 1f -
                                                    (_remainingTimeToPlane / RemoteArguments.SpecialItemGiftInterval);
            }

            if (_remainingTimeToPlane <= 0)
                SetPlaneReady(true);
        }

        public void NukeRewardedClick()
        {
            // Each click method only raises its callback and does nothing when none is assigned.
            OnRewardedNukeClick?.Invoke();
        }

        public void NukeReadyClick()
        {
            OnReadyNukeClick?.Invoke();
        }

        public void PlaneRewardedClick()
        {
            OnRewardedPlaneClick?.Invoke();
        }

        public void PlaneReadyClick()
        {
            OnReadyPlaneClick?.Invoke();
        }

        public void DropBoxRewardedClick()
        {
            OnDropBoxRewardedClick?.Invoke();
        }
    }
}
