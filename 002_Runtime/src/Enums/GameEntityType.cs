/*
 * Broad entity categories; NONE is 0, the default for unset fields.
 */
namespace Runtime.Enums
{
    public enum GameEntityType
    {
        NONE,
        UNIT,
        BUILDING,
        StackableCurrency
    }
}
