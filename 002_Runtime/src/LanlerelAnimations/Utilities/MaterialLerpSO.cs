using UnityEngine;

namespace LanlerelAnimations.Utilities
{
    /// <summary>
    /// Materials a renderer blends between.
    /// </summary>
    public class MaterialLerpSO : ScriptableObject
    {
    }
}
