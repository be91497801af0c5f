/*
 * Two chest sub-action kinds; NormalLevelEntered is the zero default value.
 */
namespace Runtime.Model.InAppChest
{
    public enum ChestTBSSubActionType
    {
        NormalLevelEntered,
        StageCompleted
    }
}
