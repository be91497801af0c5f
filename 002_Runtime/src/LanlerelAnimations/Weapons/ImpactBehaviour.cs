/*
 * Enum of impact outcomes; None is 0, so it is the default.
 */
namespace LanlerelAnimations.Weapons
{
    public enum ImpactBehaviour
    {
        None,
        StickOnSurface,
        DestroyOnImpact,
        ActivateRigidBody
    }
}
