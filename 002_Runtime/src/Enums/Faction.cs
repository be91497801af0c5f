namespace Runtime.Enums
{
    /// <summary>
    /// The side a unit fights on.
    /// </summary>
    public enum Faction
    {
        Player,
        Enemy
    }
}
