// Stand-in for UnityEngine.Rect (Unity engine math): written from the calls the game makes.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Both properties are read-only here, unlike Unity's Rect, where setting position or size
        /// moves or resizes the rectangle.
        /// </summary>
        [JsonIgnore]
        public Vector2 position => new Vector2(x, y);

        [JsonIgnore]
        public Vector2 size => new Vector2(width, height);

        public override string ToString()
        {
            return "(x:" + x.ToString("F2", CultureInfo.InvariantCulture)
                   + ", y:" + y.ToString("F2", CultureInfo.InvariantCulture)
                   + ", width:" + width.ToString("F2", CultureInfo.InvariantCulture)
                   + ", height:" + height.ToString("F2", CultureInfo.InvariantCulture) + ")";
        }
    }
}
