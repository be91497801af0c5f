/*
 * Player phases; None is the default, and Landing is the only other value.
 */
namespace Runtime.Enums
{
    public enum PlayerState
    {
        None,
        Landing
    }
}
