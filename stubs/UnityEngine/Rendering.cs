// Stand-in for Unity rendering: renderers, materials, shaders, meshes, textures, sprites, cameras and gizmos; state only,
// except the camera's world-to-viewport projection, which the UI reads back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        /// <summary>
        /// material and sharedMaterial are one and the same object here, while Unity's material
        /// getter gives the renderer its own copy of the shared material.
        /// </summary>
        [field: SerializeField] public Material material { get; set; } = new Material();

        public Material sharedMaterial
        {
            get => material;
            set => material = value;
        }

        /// <summary>
        /// It does nothing: no per-renderer override is stored.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
        }
    }

    public class MaterialPropertyBlock
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        /// <summary>
        /// It does nothing: blend shape weights are not kept.
        /// </summary>
        public void SetBlendShapeWeight(int index, float value)
        {
        }
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        private static readonly List<string> Properties = new List<string>();

        /// <summary>
        /// IDs here are list indexes, 0, 1, 2 and so on, in the order names are first asked for,
        /// unlike Unity's. Reset never clears them.
        /// </summary>
        public static int PropertyToID(string name)
        {
            if (!Properties.Contains(name)) Properties.Add(name);
            return Properties.IndexOf(name);
        }
    }

    public class Material : Object
    {
        [field: SerializeField] public Texture mainTexture { get; set; }

        /// <summary>
        /// It ignores the value, so later reads see no change.
        /// </summary>
        public void SetFloat(int nameID, float value)
        {
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
        /// <summary>
        /// It does nothing: the mesh keeps no combined geometry.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
        }
    }

    public struct CombineInstance
    {
        [field: SerializeField] public Mesh mesh { get; set; }
    }

    public class MeshFilter : Component
    {
        [field: SerializeField] public Mesh mesh { get; set; }

        public Mesh sharedMesh
        {
            get => mesh;
            set => mesh = value;
        }
    }

    public class GUISkin : ScriptableObject
    {
    }

    /// <summary>A perspective camera looking along its forward axis; Camera.main is the enabled one tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        [field: SerializeField] public float fieldOfView { get; set; } = 60f;
        public int pixelWidth => Screen.width;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var h = Mathf.Abs(p.z) * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h < 1e-6f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return $"{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}";
        }
    }
}
