namespace Runtime.Enums
{
    /// <summary>
    /// Whether a camera move is in progress; the spelling is the one callers use.
    /// </summary>
    public enum CameraActionStatus
    {
        Free,
        Buisy
    }
}
