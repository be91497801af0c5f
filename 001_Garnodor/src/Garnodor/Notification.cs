using System;

namespace Garnodor
{
    /// <summary>
    /// A local notification to schedule: fired at ClickTime, then every Internal minutes when Internal is above 0.
    /// </summary>
    public class Notification
    {
        public string Title;
        public string Content;
        public DateTime ClickTime;
        public int Internal;
    }
}
