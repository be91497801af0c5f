namespace Garnodor.Utilities
{
    /// <summary>
    /// The SDK's UI sounds; no audio plays here.
    /// </summary>
    public static class SoundManager
    {
        public static void Play(string soundName)
        {
        }
    }
}
