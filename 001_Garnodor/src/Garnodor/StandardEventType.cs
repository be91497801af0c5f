/*
 * Kinds of standard analytics event passed to Endpoint.LogStandardEvent. Values follow declaration
 * order, so appending new members keeps existing numbers stable.
 */
using UnityEngine;

namespace Garnodor
{
    public enum StandardEventType
    {
        Install,
        SessionStart,
        HardwareInfo,
        Screen,
        Button,
        Purchase,
        Subscription,
        AdCompleted,
        LevelStarted,
        LevelSucceeded,
        Retention,
        LevelFailed,
        Attribution,
        Log,
        AdStarted,
        AdStarting,
        AdRevenue
    }
}
