namespace Runtime.Signals
{
    /// <summary>
    /// Units given as a combat reward: how many of which unit.
    /// </summary>
    public struct RewardUnitEvent
    {
        public string unitId;
        public int count;
    }
}
