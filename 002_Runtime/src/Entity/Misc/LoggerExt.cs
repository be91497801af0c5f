using UnityEngine;

namespace Runtime.Entity.Misc
{
    public static class LoggerExt
    {
        /// <summary>
        /// Logs that the source did its step.
        /// </summary>
        public static void Logger(this object source) => Debug.Log(source.GetType().Name);
    }
}
