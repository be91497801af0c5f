/*
 * Marks a section start in the scene view with a magenta two-unit line along its up axis and a 0.2
 * sphere.
 */
using UnityEngine;
namespace LevelEditor
{
    public class SectionStart : MonoBehaviour
    {
        public int sectionIndex;

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(transform.position, transform.position + transform.up * 2f);
            Gizmos.DrawSphere(transform.position, 0.2f);
        }
    }
}
