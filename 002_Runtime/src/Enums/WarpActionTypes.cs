/*
 * Warp action kinds; None is the zero default value.
 */
namespace Runtime.Enums
{
    public enum WarpActionTypes
    {
        None,
        ChangeCurrentStackingBuildingWrapper
    }
}
