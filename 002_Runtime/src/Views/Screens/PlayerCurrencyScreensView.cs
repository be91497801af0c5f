/*
 * Displays the grey and yellow tag counts, animating each label from its previous value to the new
 * one through tweenCurrency. A warning text shows once both counts together reach 1000. The last
 * shown values serve as state for the warning and for OnDisable.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Enums;
using Runtime.Game.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class PlayerCurrencyScreensView : MVCScreenView
    {
        [SerializeField] private TextMeshProUGUI greyTagCount;
        [SerializeField] private TextMeshProUGUI yellowTagCount;
        [SerializeField] private TextMeshProUGUI maxCapacityText;
        
        #region Private Variables

        /// <summary>
        /// -1 marks a count that has never been shown; OnDisable skips such labels.
        /// </summary>
        private int _lastGrey = -1;
        private int _lastYellow = -1;

        #endregion

        #region Unity Functions

        protected override void Awake()
        {
            base.Awake(); 
        }
        protected override void OnDisable()
        {
            // DOKill(true) completes the tweens on the label's transform before killing them.
            if (!_lastYellow.Equals(-1))
                yellowTagCount.transform.DOKill(true);
            
            if (!_lastGrey.Equals(-1))
                greyTagCount.transform.DOKill(true);
        }

        #endregion
        

        /// <summary>
        /// Whether the max capacity warning shows.
        /// </summary>
        public bool IsAtMaxCapacity => maxCapacityText.enabled;

        private void CheckForMaxCapacity()
        {
            // An unset count still adds -1: grey 600 with yellow never shown gives 599, which is
            // below the limit.
            maxCapacityText.enabled = _lastYellow +_lastGrey >= 1000;
        }
        #region Update Functions

        public void UpdateCountGrey(int grey)
        {
            if(grey != _lastGrey)
                greyTagCount.tweenCurrency(_lastGrey,grey);
           
            _lastGrey = grey;
            CheckForMaxCapacity();
        }
        public void UpdateCountYellow(int yellow)
        {
            if(yellow != _lastYellow)
                yellowTagCount.tweenCurrency(_lastYellow,yellow);
            
            _lastYellow = yellow;
            CheckForMaxCapacity();
        }


        #endregion
    }
}
