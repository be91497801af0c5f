using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Entity.Misc
{
    /// <summary>
    /// The coloured renderers of a building's model for its active level.
    /// </summary>
    public class ModelsRenderers : MonoBehaviour
    {
        public List<ModelRenderer> activeLevelRenderers = new List<ModelRenderer>();
    }

    public class ModelRenderer : MonoBehaviour
    {
        public Color color = Color.white;

        public void SetColor(Color newColor) => color = newColor;
    }
}
