using Shapes;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Progress display drawn with a Shapes Rectangle and set through Fill(ratio).
    /// </summary>
    public class RectangleProgress : MonoBehaviour
    {
        [SerializeField] private Rectangle rectangle;
        private float _fullWidth;

        private void OnValidate()
        {
            if (!rectangle) rectangle = GetComponent<Rectangle>();
        }

        private void Awake()
        {
            _fullWidth = rectangle.Width;
        }

        /// <summary>
        /// Sets the rectangle's width to the ratio of its full width.
        /// </summary>
        public void Fill(float ratio)
        {
            rectangle.Width = _fullWidth * Mathf.Clamp01(ratio);
        }
    }
}
