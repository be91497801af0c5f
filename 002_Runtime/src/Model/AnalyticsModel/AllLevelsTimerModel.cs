using System;

namespace Runtime.Model.AnalyticsModel
{
    /// <summary>
    /// The analytics model's level timers, saved with the game; nothing in the game fills them.
    /// </summary>
    [Serializable]
    public class AllLevelsTimerModel
    {
    }
}
