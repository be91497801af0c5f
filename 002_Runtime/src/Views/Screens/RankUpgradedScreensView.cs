/*
 * Fills the rank-up panel that its mediator opens. UpdateRanks sets both rank images and activates
 * them, and UpdateRankNames writes only the first name it gets.
 */
using MVC.Base.Runtime.Abstract.View;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Runtime.Data.UnityObject;

namespace Runtime.Views.Screens
{
    public class RankUpgradedScreensView : MVCScreenView
    {
        [SerializeField] private Image currentRank;
        [SerializeField] private TextMeshProUGUI currentRankText;
        [SerializeField] private Image prevRank;

        public void UpdateRanks(Sprite rankCurrent, Sprite rankPrev)
        {
            // The current rank image is left at zero scale, so it stays invisible until something
            // scales it back up.
            currentRank.transform.localScale = Vector3.zero;
            currentRank.sprite = rankCurrent;
            prevRank.sprite = rankPrev;
            currentRank.gameObject.SetActive(true);
            prevRank.gameObject.SetActive(true);
        }
        
        public void UpdateRankNames(string rankCurrent,string rankNext)
        {
            
            currentRankText.text = rankCurrent;
           
        }
        
        
    }
}
