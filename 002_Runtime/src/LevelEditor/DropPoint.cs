/*
 * Marks a drop point in the level editor. While showGizmo is on, the scene view draws a red
 * two-unit line along its up axis, a small sphere and a wire sphere of the given radius.
 */
using UnityEngine;
namespace LevelEditor
{
    public class DropPoint : MonoBehaviour
    {
        public float radius = 1f;
        public int greyTagCount = 1;
        public bool showGizmo = true;

        
        private void OnDrawGizmos()
        {
            if (!showGizmo)
                return;

            Gizmos.color = Color.red;
                Gizmos.DrawLine(transform.position, transform.position + transform.up * 2f);
                Gizmos.DrawSphere(transform.position, 0.1f);

                Gizmos.DrawWireSphere(transform.position, radius);
           
        }
    }
}
