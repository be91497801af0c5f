using System;
using System.Collections.Generic;

namespace Runtime.Model.AnalyticsModel
{
    /// <summary>
    /// Seconds played in each level, by level index.
    /// </summary>
    [Serializable]
    public class AllLevelsTimerModel
    {
        public List<float> levelSeconds = new List<float>();
    }
}
