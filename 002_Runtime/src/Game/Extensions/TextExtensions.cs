using DG.Tweening;
using TMPro;

namespace Runtime.Game.Extensions
{
    public static class TextExtensions
    {
        /// <summary>
        /// Counts the text from one amount to the other over half a second.
        /// </summary>
        public static void tweenCurrency(this TextMeshProUGUI text, int from, int to)
        {
            DOTween.To(value => text.text = ((int)value).ToString(), from, to, 0.5f);
        }
    }
}
