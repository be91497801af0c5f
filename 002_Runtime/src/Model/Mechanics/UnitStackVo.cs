namespace Runtime.Model.Mechanics
{
    /// <summary>
    /// A unit's stack and the highest level its units can reach.
    /// </summary>
    public class UnitStackVo
    {
        public string stackId;
        public int LastUnitLevelById;
    }
}
