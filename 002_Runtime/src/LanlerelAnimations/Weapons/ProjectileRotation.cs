/*
 * Enum of rotation modes; None is 0, so it is the default.
 */
namespace LanlerelAnimations.Weapons
{
    public enum ProjectileRotation
    {
        None,
        FollowTrajectory,
        Random,
        Axis
    }
}
