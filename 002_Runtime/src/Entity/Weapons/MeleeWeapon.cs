/*
 * Melee weapon that uses BaseWeapon's behaviour unchanged, with no fire effect.
 */
namespace Runtime.Entity.Weapons
{
    public class MeleeWeapon : BaseWeapon
    {
    }
}
