namespace Runtime.Enums
{
    /// <summary>
    /// The role the player's side takes against the enemy.
    /// </summary>
    public enum EnemyRole
    {
        Scout
    }
}
