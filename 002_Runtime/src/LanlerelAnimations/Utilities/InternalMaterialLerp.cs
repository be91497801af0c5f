/*
 * Serializable pairing of a Renderer with a MaterialLerpSO asset.
 */
using UnityEngine;

namespace LanlerelAnimations.Utilities
{
    [System.Serializable]
    public class InternalMaterialLerp
    {
        public Renderer renderer;
        [CreateScriptableAsset]
        public MaterialLerpSO materials;
    }
}
