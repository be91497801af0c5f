// Stand-in for small UnityEngine pieces: SystemInfo (fixed device facts), TextAnchor, MissingComponentException and
// [Preserve] (UnityEngine.Scripting).
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
        /// <summary>
        /// Always "PC" here, while Unity reports the running device's own model.
        /// </summary>
        public static string deviceModel => "PC";
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException(string message) : base(message)
        {
        }
    }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
