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

        private void OnValidate()
        {
        }

        private void Awake()
        {
        }


        public void Fill(float ratio)
        {
        }
    }
}
