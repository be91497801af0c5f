/*
 * Lets callers start an upgrade animation through one parameterless Play call.
 */
namespace Runtime.Entity.Animations
{
    public interface IUpgradeAnimation
    {
        void Play();
    }
}
