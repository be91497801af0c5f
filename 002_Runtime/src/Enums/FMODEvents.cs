namespace Runtime.Enums
{
    /// <summary>
    /// FMOD event paths of the game's sounds.
    /// </summary>
    public static class FMODEvents
    {
        public const string OnSuccess = "event:/OnSuccess";
    }
}
