namespace LanlerelAnimations.Weapons
{
    /// <summary>
    /// The one who holds and uses weapons.
    /// </summary>
    public interface IMWeaponOwner
    {
    }

    public interface IMWeapon
    {
    }

    public interface IMDamager
    {
    }

    public interface IMLayer
    {
    }
}
