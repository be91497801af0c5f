// Stand-in for the Shapes drawing library: shape components keep their settings, as state; nothing is drawn.
using UnityEngine;

namespace Shapes
{
    public enum RenderType
    {
        Opaque
    }

    /// <summary>
    /// Only stores its settings; unlike Shapes, nothing is ever rendered from them.
    /// </summary>
    public class ShapeRenderer : MonoBehaviour
    {
        [field: SerializeField] public RenderType RenderType { get; set; }
    }

    public class Rectangle : ShapeRenderer
    {
        public enum RectangleType
        {
            RoundedSolid
        }

        [field: SerializeField] public float Width { get; set; } = 1f;
        [field: SerializeField] public float Height { get; set; } = 1f;
        [field: SerializeField] public float Thickness { get; set; }
        [field: SerializeField] public float CornerRadius { get; set; }
        [field: SerializeField] public bool ShowCornerOutline { get; set; }
        [field: SerializeField] public RectangleType Type { get; set; }
    }

    public class Disc : ShapeRenderer
    {
    }

    public class Polygon : ShapeRenderer
    {
    }
}
