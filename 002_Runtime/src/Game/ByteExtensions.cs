using System.Text;

namespace Runtime.Game
{
    public static class ByteExtensions
    {
        /// <summary>
        /// The UTF-8 text of serialized bytes, as PlayerPrefs keeps it.
        /// </summary>
        public static string ToUnityString(this byte[] bytes) => Encoding.UTF8.GetString(bytes);
    }
}
