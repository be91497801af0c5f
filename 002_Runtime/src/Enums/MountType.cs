/*
 * Mount kinds; NONE is 0, the default for unset fields.
 */
namespace Runtime.Enums
{
    public enum MountType
    {
        NONE,
        HORSE,
        MOTORCYCLE,
        JEEP,
        MOTORCYCLE_SINGLE,
        PLANE
    }
}
