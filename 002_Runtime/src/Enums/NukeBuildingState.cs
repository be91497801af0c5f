namespace Runtime.Enums
{
    /// <summary>
    /// Where the nuke building is in its fire cycle.
    /// </summary>
    public enum NukeBuildingState
    {
        CooldownStarted,
        InProgress,
        Delayed
    }
}
