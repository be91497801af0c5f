/*
 * Lists three material property kinds: Float, Color and HDRColor.
 */
using Object = UnityEngine.Object;


namespace LanlerelAnimations.Utilities
{
    public enum MaterialPropertyType { Float, Color, HDRColor }
}
