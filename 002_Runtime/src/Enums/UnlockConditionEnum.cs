namespace Runtime.Enums
{
    /// <summary>
    /// What an unlock condition checks; its parameter is read as a number where needed.
    /// </summary>
    public enum UnlockConditionEnum
    {
        RankToVisible,
        RankToUnlock,
        BuildingBuildToVisibleOrVisible,
        PlayerLevelSwellVisible
    }

    public enum HqBuildingValidityCheckType
    {
        NoCheck,
        WithMonoBaseClass
    }
}
