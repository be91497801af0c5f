/*
 * Holds DrawText, a static helper taking a skin, text, position, optional colour, font size and
 * offset.
 */
using UnityEngine;

namespace Runtime.Extensions
{
    public static class GizmosUtils
    {
        public static void DrawText(GUISkin guiSkin, string text, Vector3 position, Color? color = null,
            int fontSize = 0,
            float yOffset = 0)
        {
        }
    }
}
