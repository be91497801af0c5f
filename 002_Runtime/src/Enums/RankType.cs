/*
 * Rank kinds; NONE is the only value and the default.
 */
namespace Runtime.Enums
{
    public enum RankType
    {
        NONE
    }
}
