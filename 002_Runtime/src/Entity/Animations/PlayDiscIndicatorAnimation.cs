using Shapes;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Animates a Shapes disc indicator each frame.
    /// </summary>
    public class PlayDiscIndicatorAnimation : MonoBehaviour
    {
        // Fields
        [SerializeField] private Disc disc; // 0x18
        /// <summary>
        /// Rate of the animation per second.
        /// </summary>
        public float speed; // 0x20

        // RVA: 0xAB2CBC Offset: 0xAB2CBC VA: 0xAB2CBC
        private void Update() { }
    }
}
