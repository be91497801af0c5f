/*
 * Screen key constants; None is defined as the empty string.
 */
namespace Runtime.Enums
{
    public static class ProjectKeys
    {
        public static class ScreenKeys
        {
            public const string None = "";
        }
    }
}
