namespace Runtime.Controller.StatsSystem
{
    public static class UnitConstants
    {
        /// <summary>
        /// Seconds a dead life saver's body stays before it is removed.
        /// </summary>
        public const float aliveTimeInSecond = 5f;
    }
}
