/*
 * Shows a five-star rating popup: Show instantiates one copy from Resources, Awake links each star
 * button to StarClicked with its position, and a click lights stars up to that position before
 * running DoStarClicked; NoThanksClicked destroys it.
 */
using Garnodor.Editor;
using UnityEngine;
using UnityEngine.UI;

namespace Garnodor.Utilities
{
    public partial class RatePopup : MonoBehaviour
    {
        /// <summary>
        /// Holds the open popup; once its object is destroyed, Unity's null comparison treats it as
        /// null, so Show can open a new one.
        /// </summary>
        private static RatePopup instance;

        private void Awake()
        {
            m_GT_StarButton1.DoOnMouseUp(() => StarClicked(1));
            m_GT_StarButton2.DoOnMouseUp(() => StarClicked(2));
            m_GT_StarButton3.DoOnMouseUp(() => StarClicked(3));
            m_GT_StarButton4.DoOnMouseUp(() => StarClicked(4));
            m_GT_StarButton5.DoOnMouseUp(() => StarClicked(5));
        }

        private void OnDestroy()
        {
            m_GT_StarButton1.OnMouseUp = null;
            m_GT_StarButton2.OnMouseUp = null;
            m_GT_StarButton3.OnMouseUp = null;
            m_GT_StarButton4.OnMouseUp = null;
            m_GT_StarButton5.OnMouseUp = null;
        }
        public void NoThanksClicked()
        {
            Destroy(gameObject);
        }

        public void StarClicked(int stars)
        {
            Debug.Log($"Bonus Stars  {stars}");
            // Fills stars up to the clicked one: for stars = 3, buttons 1 to 3 are toggled on and
            // 4 and 5 off.
            if (m_GT_StarButton1 != null)
                m_GT_StarButton1.GD.Toggled = stars >= 1;
            if (m_GT_StarButton2 != null)
                m_GT_StarButton2.GD.Toggled = stars >= 2;
            if (m_GT_StarButton3 != null)
                m_GT_StarButton3.GD.Toggled = stars >= 3;
            if (m_GT_StarButton4 != null)
                m_GT_StarButton4.GD.Toggled = stars >= 4;
            if (m_GT_StarButton5 != null)
                m_GT_StarButton5.GD.Toggled = stars >= 5;
            StartCoroutine(DoStarClicked(stars));
        }

        public static void Show()
        {
            SoundManager.Play("RateAppPopup");
            // The sound plays even when a popup is already open; only a second instance is
            // prevented.
            if (instance != null)
            {
                return;
            }

            instance = (Instantiate(
                GarnodorSettings.FindSettings().NeedTranslate
                    ? Resources.Load<GameObject>("PellaVo/GarnodorPanel/RatePopup-Normal")
                    : Resources.Load<GameObject>("PellaVo/Panel/RatePopup"))
            ).GetComponent<RatePopup>();
        }
    }
}
