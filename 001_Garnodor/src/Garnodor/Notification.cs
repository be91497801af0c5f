using System;

namespace Garnodor
{
    /// <summary>
    /// A local notification to schedule: fired at FireTime, then every Interval minutes when Interval is above 0.
    /// </summary>
    public class Notification
    {
        public string Title;
        public string Content;
        public DateTime FireTime;
        public int Interval;
    }
}
