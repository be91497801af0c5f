/*
 * Converts hex colour strings to Unity colours and wraps text in rich-text colour tags.
 */
using UnityEngine;

namespace NorreFen.Helper
{
    public static class ColorHelper
    {
        /// <summary>
        /// Accepts RRGGBB or RRGGBBAA with an optional leading '#'; for example "#FF8000" gives
        /// (255,128,0,255). Bad hex digits or any other length log an error and return
        /// fallbackColor.
        /// </summary>
        public static Color HexStrToColor(string hexStrColor, Color fallbackColor = default)
        {
            Color ResultColor = fallbackColor;
            string ProcessedHex = hexStrColor;
            if (ProcessedHex.StartsWith("#"))
            {
                ProcessedHex = ProcessedHex.Substring(1);
            }

            uint HexUint;
            if (!uint.TryParse(ProcessedHex, System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.InvariantCulture, out HexUint))
            {
                Debug.LogError("Invalid HexSTR conversion");
                return ResultColor;
            }

            // Length is checked after parsing, so "FFF" parses but still falls back, and more than
            // eight digits overflow the uint and fail the parse.
            switch (ProcessedHex.Length)
            {
                case 6:
                    ResultColor = new Color32((byte)((HexUint >> 16) & 0xFF), (byte)((HexUint >> 8) & 0xFF),
                        (byte)(HexUint & 0xFF), 255);
                    break;
                case 8:
                    ResultColor = new Color32((byte)((HexUint >> 24) & 0xFF), (byte)((HexUint >> 16) & 0xFF),
                        (byte)((HexUint >> 8) & 0xFF), (byte)(HexUint & 0xFF));
                    break;
                default:
                    Debug.LogError("Invalid Color Hex Provided");
                    return ResultColor;
            }

            return ResultColor;
        }

        public static string ColorText(string text, Color color)
        {
            // ToHtmlStringRGBA yields eight digits with no '#', giving a tag such as
            // <color=#FF0000FF>.
            string hexColor = "#" + ColorUtility.ToHtmlStringRGBA(color);
            return "<color=" + hexColor + ">" + text + "</color>";
        }
    }
}
