/*
 * Two game modes; PVE is the zero default value.
 */
namespace Runtime.Enums
{
    public enum GameModes
    {
        PVE,
        PVP
    }
}
