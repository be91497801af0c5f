/*
 * Drives the rate-us panel: it grows in from zero scale over two seconds when enabled and lets the
 * player pick one to five stars. The choice is reported through the OnRate delegate. Init wires
 * the buttons to these steps. SetStars recolours the stars and stores the count. OnRateAction
 * reports the count and swaps the rate button for the close button.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using MVC.Base.Runtime.Signals;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Runtime.Views.Screens
{
    public class RateUsScreensView : MVCScreenView
    {
        [SerializeField] Button[] starButtons;
        [SerializeField] Button closeBGButton;
        [SerializeField] Button rateButton;
        [SerializeField] Button closeButton;
        
        public UnityEngine.Events.UnityAction<int> OnRate;
        public UnityEngine.Events.UnityAction OnClose;
        private int rateAmount;
        private float _spawnTime;
        
        protected override void OnEnable()
        {
            const float GROW_TIME = 2;
        
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, GROW_TIME).SetEase(Ease.OutQuad);
        }
        
        protected override void OnDisable()
        {

        }
        
        public void Init()
        {
            rateButton.onClick.AddListener(()=> OnRateAction());
            closeBGButton.onClick.AddListener(()=> OnClose?.Invoke());
            closeButton.onClick.AddListener(()=> OnClose?.Invoke());
            
            for (var i = 0; i < starButtons.Length; i++)
            {
                // Copying i into a new local on each pass gives each lambda its own value, because
                // capturing i itself would make every button see the loop's final value. The third
                // button calls SetStars(3).
                var star = i + 1;
                starButtons[i].onClick.AddListener(() => SetStars(star));
                
            }
        }
        
        private void OnRateAction()
        {
            // rateAmount is still 0 if rate is pressed before any star is picked.
            OnRate?.Invoke(rateAmount);
            closeButton.gameObject.SetActive(true);
            rateButton.gameObject.SetActive(false);
        }
        private void SetStars(int star)
        {
            // Expects at least five star buttons. For star 3, indices 0 to 2 get an opaque white
            // icon, and 3 and 4 get a grey icon at alpha 25/255.
            for (int i = 0; i < 5; i++)
            {
                if (i <= star - 1)
                {
                    starButtons[i].GetComponent<Image>().color = new Color(57f/255,57f/255,57f/255);
                    var color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1f);
                    starButtons[i].transform.GetChild(0).GetComponent<Image>().color = color;
                }
                else
                {
                    starButtons[i].GetComponent<Image>().color = new Color(57f/255,57f/255,57f/255);
                    var color = new Color(57.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f, 25f / 255f);
                    starButtons[i].transform.GetChild(0).GetComponent<Image>().color = color;
                }
            }
            rateAmount = star;

            // Five stars submits the rating at once, without waiting for the rate button.
            if (rateAmount == 5)
            {
                OnRateAction();
            }
        }
    }
}
