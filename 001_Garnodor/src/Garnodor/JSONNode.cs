/*
 * Shared enums for level events, ad types, log severity, JSON node kinds and JSON text layout.
 */
using System;

namespace Garnodor
{
    public enum LevelEventType { STARTED, FAILED, SUCCEEDED, RESUMED }
    public enum AdType { INTERSTITIAL, REWARDED, BANNER, AppOpen }
    /// <summary>
    /// Ordered by rising severity from DEBUG to FATAL.
    /// </summary>
    public enum LogLevel { DEBUG, WARNING, ERROR, FATAL}

    /// <summary>
    /// Explicit values start at 1 and Custom is 0xFF, so no member equals the default value 0.
    /// </summary>
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
        Custom = 0xFF,
    }
    public enum JSONTextMode
    {
        Compact,
        Indent
    }
}
