// Stand-in for UnityEngine.Color (Unity engine math): written from the calls the game makes.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f, 1f);

        // Hue, saturation and value all in 0..1.
        public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
        {
            float max = Math.Max(rgbColor.r, Math.Max(rgbColor.g, rgbColor.b));
            float min = Math.Min(rgbColor.r, Math.Min(rgbColor.g, rgbColor.b));
            float delta = max - min;
            V = max;
            S = max > 0f ? delta / max : 0f;
            if (delta <= 0f)
            {
                H = 0f;
                return;
            }
            float hue;
            if (max == rgbColor.r)
            {
                hue = (rgbColor.g - rgbColor.b) / delta;
            }
            else if (max == rgbColor.g)
            {
                hue = 2f + (rgbColor.b - rgbColor.r) / delta;
            }
            else
            {
                hue = 4f + (rgbColor.r - rgbColor.g) / delta;
            }
            hue /= 6f;
            H = hue < 0f ? hue + 1f : hue;
        }

        // Opaque result; V above 1 is kept (HDR), as Unity's three-argument overload does.
        public static Color HSVToRGB(float H, float S, float V)
        {
            if (S <= 0f)
            {
                return new Color(V, V, V, 1f);
            }
            float h = (H - (float)Math.Floor(H)) * 6f;
            int sector = (int)Math.Floor(h) % 6;
            float f = h - (float)Math.Floor(h);
            float p = V * (1f - S);
            float q = V * (1f - S * f);
            float t = V * (1f - S * (1f - f));
            switch (sector)
            {
                case 0:
                    return new Color(V, t, p, 1f);
                case 1:
                    return new Color(q, V, p, 1f);
                case 2:
                    return new Color(p, V, t, 1f);
                case 3:
                    return new Color(p, q, V, 1f);
                case 4:
                    return new Color(t, p, V, 1f);
                default:
                    return new Color(V, p, q, 1f);
            }
        }

        /// <summary>
        /// Exact per-channel match; unlike Unity's Color, there is no tolerant == operator here.
        /// </summary>
        public bool Equals(Color other)
        {
            return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
        }

        public override bool Equals(object obj)
        {
            return obj is Color other && Equals(other);
        }

        /// <summary>
        /// HashCode.Combine is seeded per process, so hashes differ from Unity's and between runs;
        /// never store them.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3", CultureInfo.InvariantCulture) + ", "
                   + g.ToString("F3", CultureInfo.InvariantCulture) + ", "
                   + b.ToString("F3", CultureInfo.InvariantCulture) + ", "
                   + a.ToString("F3", CultureInfo.InvariantCulture) + ")";
        }
    }
}
