/*
 * Runs a nuke silo's launch cycle from the value object. A tweened button press, on release,
 * starts a timed lid-open, rise and lid-close routine, which ends by hiding the counter,
 * signalling stacker visibility and setting the cooldown state. LateUpdate runs the remaining fire
 * time down each frame and turns the counter toward the button.
 */
using System.Collections;
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker;
using Runtime.Enums;
using Runtime.Manager;
using Shapes;
using SignalSystem;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class NukeHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private Transform          nukeRoot;
        [SerializeField] private Transform          lidRoot;
        [SerializeField] private MeshRenderer       button;
        [SerializeField] public NukeBuildingVo      nukeBuildingVo;
        private                  bool               _isLidOpen;
        private                  bool               _hasPressedButton;
        private                  Vector3            _buttonStartPos;
        private                  Coroutine          _nukeAnimRoutine;
        [SerializeField] private TextMeshPro        remainingCounter;
        public Vector3 nukeFirePos => nukeRoot.position;
        public Quaternion nukeFireRot => nukeRoot.rotation;
        /// <summary>
        /// Firing is allowed when the last stored ready routine is not reported running; each reset
        /// replaces the stored routine.
        /// </summary>
        public bool canBeFired => !_nukeAnimRoutine.isRunning();
        public bool hasPressedButton => _hasPressedButton;
        public Transform bigRedButton => button.transform;

        public override HqBuildingVo hqBuildingVo
        {
            get => nukeBuildingVo;
            protected set => nukeBuildingVo = value as NukeBuildingVo;
        }

        #region Animations

        /// <summary>
        /// Timeline from the start: the lid tween begins at 3s and ends at 5s, when the nuke object
        /// is shown; the rise runs from 3.5s to 6.5s, so the nuke appears mid-rise; the close
        /// starts at 6.5s, and the counter hides at 7.5s.
        /// </summary>
        IEnumerator NukeReadyAnimRoutine()
        {
            yield return new WaitForSeconds(3f);
            OpenLid();
            yield return new WaitForSeconds(0.5f);
            EnableNukeVisual();
            yield return new WaitForSeconds(3f);
            CloseLid();
            yield return new WaitForSeconds(1f);

            remainingCounter.enabled = false;
            StackSignals.Instance.onCheckNukeBuildingStackerVisibility?.Invoke(nukeBuildingVo);

            // A zero wait still yields, so the cooldown state is set at least one frame after the
            // visibility signal.
            yield return new WaitForSeconds(0f);
            nukeBuildingVo.nukeState = NukeBuildingState.CooldownStarted;
        }
        #endregion

        private void Start()
        {
            remainingCounter.enabled = false;
        }

        private void OnDisable()
        {
            // Coroutines keep running when only the component is disabled, so this stops a stored
            // routine from setting the state later.
            if(_nukeAnimRoutine != null ) StopCoroutine(_nukeAnimRoutine);
        }

        public void ResetFireTimer()
        {
            // The "00" format pads 3 to two digits, giving the label "03s".
            remainingCounter.text = 3f.ToString("00") + "s";
            remainingCounter.enabled = true;
            // Reloads the fire timer from the per-level table at the current level index before
            // the state turns InProgress.
            nukeBuildingVo.remainingTimeToNextFire = nukeBuildingVo.fireTimersInSeconds[nukeBuildingVo.CurrentLevelIndex];
            
            nukeBuildingVo.nukeState = NukeBuildingState.InProgress;
            _nukeAnimRoutine         = StartCoroutine(NukeReadyAnimRoutine());
        }
        
        public void ResetFireTimerWithDelay(float delay)
        {
            remainingCounter.text = 3f.ToString("00") + "s";
            remainingCounter.enabled = true;
            
            // Unlike ResetFireTimer, this leaves the remaining time as it is and marks the state
            // Delayed.
            nukeBuildingVo.nukeState = NukeBuildingState.Delayed;
            _nukeAnimRoutine         = StartCoroutine(NukeReadyAnimRoutine());
        }

        private void LateUpdate()
        {
            // Counts the time to the next fire down to zero.
            nukeBuildingVo.remainingTimeToNextFire = Mathf.Max(0f, nukeBuildingVo.remainingTimeToNextFire - Time.deltaTime);
            Vector3 dir = bigRedButton.position - remainingCounter.transform.position;
            remainingCounter.transform.localRotation = Quaternion.LookRotation(dir);
        }

        #region BaseEntityVo
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            base.OnUnitVoSet(baseGameEntityVo);
        }

        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
        }
        #endregion

        #region Actions

        public void PushButton()
        {
            _hasPressedButton = true;
            button.transform.DOMoveY(-0.1f, 0.5f).OnComplete(() => ReleaseButton());
        }

        public void ReleaseButton()
        {
            // Waits 3s, lifts back to world Y 0.075 in 0.25s, then starts the ready routine, so
            // the routine starts 3.75s after the press began.
            button.transform.DOMoveY(0.075f, 0.25f).SetDelay(3f).OnComplete(() => ResetFireTimerWithDelay(2f));
        }


        public void OpenLid()
        {
            // The lid swings to 135 degrees on X over 2s; the nuke object becomes active only when
            // the swing finishes.
            lidRoot.DOLocalRotate(new Vector3(135, 0, 0), 2f).OnComplete(() =>
            {
                _isLidOpen = true;
                nukeRoot.gameObject.SetActive(true);
            });
            
        }

        public void CloseLid()
        {
            lidRoot.DOLocalRotate(new Vector3(0, 0, 0), 2f).OnComplete(() => _isLidOpen = false);
        }

        public void EnableNukeVisual()
        {
            nukeRoot.DOMoveY(0.3f, 3f);
        }

        public void DisableNukeVisual()
        {
            nukeRoot.gameObject.SetActive(false);
        }

        public Transform GetNukeTransform()
        {
            return nukeRoot;
        }
        #endregion
    }
}
