using Runtime.Util;

namespace Runtime.Model.Level
{
    /// <summary>
    /// Runtime data of the level in play: the time spent in its combats.
    /// </summary>
    public class LevelData
    {
        public readonly LevelStopwatch levelStopwatch = new LevelStopwatch();
    }
}
