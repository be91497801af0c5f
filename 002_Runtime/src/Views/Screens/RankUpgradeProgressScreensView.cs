/*
 * Passive view for rank progress that shows the current and next rank icons and names plus a
 * progress fill. The mediator drives it entirely through the three public update methods.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sequence = DG.Tweening.Sequence;

namespace Runtime.Views.Screens
{
    public class RankUpgradeProgressScreensView : MVCScreenView
    {
        [SerializeField] public CanvasGroup canvasGroup;
        [SerializeField] private Image currentRank;
        [SerializeField] private TextMeshProUGUI currentRankText;
        [SerializeField] private Image nextRank;
        [SerializeField] private TextMeshProUGUI nextRankText;
        [SerializeField] private Image progress;

        private Vector3 _awakePos;

        protected override void Awake()
        {
            base.Awake();
        }

        private void OpenAnim()
        {
        }

        protected override void OnDisable()
        {
        }

        public void UpdateProgress(float progressRatio)
        {
            // Image.fillAmount clamps the value to the range 0 to 1.
            progress.fillAmount = progressRatio;
        }

        public void UpdateRanks(Sprite rankCurrent, Sprite rankNext)
        {
            currentRank.sprite = rankCurrent;
            // The progress fill reuses the current rank's sprite, so the fill takes on that rank's
            // icon.
            progress.sprite = rankCurrent;
            nextRank.sprite = rankNext;
        }

        public void UpdateRankNames(string rankCurrent, string rankNext)
        {
            currentRankText.text = rankCurrent;
            nextRankText.text = rankNext;
        }
    }
}
