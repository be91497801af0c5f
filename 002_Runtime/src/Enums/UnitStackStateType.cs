namespace Runtime.Enums
{
    /// <summary>
    /// Where a unit stands relative to the stacks.
    /// </summary>
    public enum UnitStackStateType
    {
        InStackQueue,
        InLeaderStack,
        InPursuit,
        InKillHole,
        InRetaliationAttack,
        InResultsToken,
        NotInStack
    }
}
