/*
 * Fixed string names used as keys for saved data and gameplay flags.
 */
namespace Runtime.Data.Keys
{
    public static class SaveNames
    {
        public const string GraySpaceSave = "GraySpaceSave";
    }

    public static class GameplaySaveKeys
    {
        public const string HasAppliedIdle = "HasAppliedIdle";
    }
}
