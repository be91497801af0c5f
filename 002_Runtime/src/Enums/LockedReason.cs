namespace Runtime.Enums
{
    /// <summary>
    /// Why a building cannot be used now.
    /// </summary>
    public enum LockedReason
    {
        None,
        Timer,
        Material
    }
}
