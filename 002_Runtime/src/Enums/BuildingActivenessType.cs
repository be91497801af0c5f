/*
 * Whether a building is in play; Inactive is the zero default.
 */
namespace Runtime.Enums
{
    public enum BuildingActivenessType
    {
        Inactive,
        Active
    }
}
