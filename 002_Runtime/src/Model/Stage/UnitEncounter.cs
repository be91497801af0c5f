namespace Runtime.Model.Stage
{
    /// <summary>
    /// Kind of encounter a level holds; a secret one has its own win handling.
    /// </summary>
    public enum UnitEncounter
    {
        Normal,
        Secret
    }
}
