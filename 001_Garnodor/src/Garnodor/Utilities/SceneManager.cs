using UnityEngine.Events;

namespace Garnodor.Utilities
{
    /// <summary>
    /// The SDK's level hooks: OnLevelStart is raised by the game when a level starts.
    /// </summary>
    public static class SceneManager
    {
        public static readonly UnityEvent<LevelStartContext> OnLevelStart = new UnityEvent<LevelStartContext>();
    }

    public class LevelStartContext
    {
        public int Difficulty;
        public string LevelMode;
        public string LevelName;
    }
}
