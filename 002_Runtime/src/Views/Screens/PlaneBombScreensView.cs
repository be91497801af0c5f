/*
 * Shows the plane's bomb count; SetBombCount overwrites the label with the number as decimal text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class PlaneBombScreensView : BaseMVCScreenView
    {
        [SerializeField] TextMeshProUGUI bombeCount;

        public void SetBombCount(int bombCount){
            bombeCount.text = bombCount.ToString();
        }
    }
}
