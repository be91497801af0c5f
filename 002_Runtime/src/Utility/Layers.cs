/*
 * Layer indices as integer constants for code that tests or sets layers.
 */
namespace Runtime.Utility
{
    public static class Layers
    {
        public const int Default = 0;
        public const int Layer_Interactables = 8;
    }
}
