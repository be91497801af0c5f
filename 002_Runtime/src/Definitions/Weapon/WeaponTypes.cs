/*
 * Two weapon slots; Primary is the zero default value.
 */
namespace Runtime.Definitions.Weapon
{
    public enum WeaponTypes
    {
        Primary,
        Secondary
    }
}
