namespace Garnodor.Utilities
{
    /// <summary>
    /// The SDK's UI sounds, by name; Play plays none.
    /// </summary>
    public static class SoundManager
    {
        public static void Play(string soundName)
        {
        }
    }
}
