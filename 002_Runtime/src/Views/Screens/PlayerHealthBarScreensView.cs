/*
 * Shows a health bar that follows the player on screen, with an optional mount bar and a pulsing
 * low-health indicator. The owner sets the maximum values first, then reports current health,
 * which sets each bar's fill amount and stamps the time of the change. Update keeps the bar fully
 * opaque for five seconds after any change and then fades it toward half opacity. It also pulses
 * the indicator while the low-health flag is set. LateUpdate moves the bar to the player's
 * viewport position and chooses the next pulse target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class PlayerHealthBarScreensView : MVCScreenView
    {
        [SerializeField] private CanvasGroup healthBarGroup;
        [SerializeField] private Image fillImage;
        [SerializeField] private Image mountFillImage;
        [SerializeField] private Transform mountHealthRoot;
        [SerializeField] private Transform playerTransform;
        [SerializeField] private CanvasGroup lowDamageIndicator;

        private int _prevHealth;
        private int _prevMountHealth;
        private float _lastChangeTime;
        private int _maxHealth;
        private int _maxMountHealth;
        private bool _isLowHealth;
        private int _nextAlphaDir;

        /// <summary>
        /// Taken from Camera.main in OnEnable; LateUpdate uses it to map the player's world
        /// position.
        /// </summary>
        private Camera _worldToScreenCamera;

        protected override void OnEnable()
        {
            base.OnEnable();
            _worldToScreenCamera = Camera.main;
        }

        public void SetMountHealthEnabled(bool isEnabled)
        {
            mountHealthRoot.gameObject.SetActive(isEnabled);
        }

        public void SetCurrentHealthMount(int currentMountHealth)
        {
            _prevMountHealth = currentMountHealth;
            // The fill is current health over maximum health, so 45 of 60 gives 0.75.
            // SetMaxHealthMount must already have set the divisor.
            mountFillImage.fillAmount = (float) currentMountHealth / _maxMountHealth;
            // This stamp is shared with player health, so a change to either bar keeps the whole
            // group opaque.
            _lastChangeTime = Time.time;
        }

        public void SetMaxHealthMount(int maxMountHealth)
        {
            _maxMountHealth = maxMountHealth;
        }

        public void SetMaxHealth(int maxHealth)
        {
            _maxHealth = maxHealth;
        }

        public void SetFollowPlayer(Transform playerRoot)
        {
            playerTransform = playerRoot;
        }

        public void OnPlayerHealthChange(int currentHealth)
        {
            _prevHealth = currentHealth;
            fillImage.fillAmount = (float) currentHealth / _maxHealth;
            _lastChangeTime = Time.time;
        }

        private void Update()
        {
            // Five seconds after the last change, the alpha drops toward 0.5 at 2 per second, so
            // going from 1 to 0.5 takes a quarter second.
            if (Time.time >= _lastChangeTime + 5)
            {
                healthBarGroup.alpha = Mathf.MoveTowards(healthBarGroup.alpha, 0.5f, Time.deltaTime * 2);
            }
            else
            {
                healthBarGroup.alpha = 1;
            }

            lowDamageIndicator.gameObject.SetActive(_isLowHealth);

            if (_isLowHealth)
            {
                // The alpha moves one unit per second toward the target of 0 or 1, so a full swing
                // takes one second.
                lowDamageIndicator.alpha = Mathf.MoveTowards(lowDamageIndicator.alpha, _nextAlphaDir, Time.deltaTime);
            }


            StartCoroutine(WaitForEndFrameRoutine());
        }

        private IEnumerator WaitForEndFrameRoutine()
        {
            yield return new WaitForEndOfFrame();
        }

        private void LateUpdate()
        {
            if (playerTransform == null) return;
            var viewportPoint = _worldToScreenCamera.WorldToViewportPoint(playerTransform.position);
            // Viewport coordinates run from 0 to 1, so x maps to -87 through 88 and y maps to -45
            // through 40. For example, the viewport centre (0.5, 0.5) lands at (0.5, -2.5).
            transform.position = new Vector3(175 * viewportPoint.x -87, 85 * viewportPoint.y - 45, 0);

            // The target flips only once the alpha reaches an exact end point, which makes the
            // indicator ping-pong between 0 and 1.
            if (lowDamageIndicator.alpha.Equals(0) || lowDamageIndicator.alpha.Equals(1))
            {
                _nextAlphaDir = lowDamageIndicator.alpha.Equals(0) ? 1 : 0;
            }
        }
    }
}
