using UnityEngine;

namespace Runtime.Controller.Audio
{
    /// <summary>
    /// Plays the game's sound effects by clip index; here it only keeps the last one asked for.
    /// </summary>
    public static class AudioController
    {
        public static int lastPlayedClip { get; private set; } = -1;

        public static void PlayAudio(int clipIndex) => lastPlayedClip = clipIndex;
    }
}
