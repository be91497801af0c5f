using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Garnodor.Utilities
{
    public partial class RatePopup
    {
        [SerializeField] private GTButton m_GT_StarButton1;
        [SerializeField] private GTButton m_GT_StarButton2;
        [SerializeField] private GTButton m_GT_StarButton3;
        [SerializeField] private GTButton m_GT_StarButton4;
        [SerializeField] private GTButton m_GT_StarButton5;

        /// <summary>
        /// Lets the lit stars show for a moment, sends a 4 or 5 star player to the store page, then closes.
        /// </summary>
        private IEnumerator DoStarClicked(int stars)
        {
            yield return new WaitForSeconds(0.5f);
            if (stars >= 4) Application.OpenURL("market://details?id=" + Application.identifier);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A popup button that reports the click through OnMouseUp; GD.Toggled is its lit state.
    /// </summary>
    public class GTButton : MonoBehaviour, IPointerClickHandler
    {
        public Action OnMouseUp;
        public GTToggle GD = new GTToggle();

        public void DoOnMouseUp(Action action) => OnMouseUp = action;

        public void OnPointerClick(PointerEventData eventData) => OnMouseUp?.Invoke();
    }

    [Serializable]
    public class GTToggle
    {
        public bool Toggled;
    }
}
