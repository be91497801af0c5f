/*
 * Keeps a Shapes Disc reference and a speed for an indicator animation.
 */
using Shapes;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class PlayDiscIndicatorAnimation : MonoBehaviour
    {
        [SerializeField] private Disc disc;
        public float speed;

        private void Update() { }
    }
}
