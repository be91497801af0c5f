namespace Runtime.Entity.Mounts
{
    /// <summary>
    /// A tank the player rides.
    /// </summary>
    public abstract class Tank : BaseMount
    {
    }

    public enum ActionState
    {
        IDLE,
        MOVING
    }
}
