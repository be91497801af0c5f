namespace Runtime.Model.Runner
{
    public enum HqBuildingType
    {
        None,
        /// <summary>
        /// The HQ area that holds units which are not for sale.
        /// </summary>
        DontBuyHqArea
    }

    public enum UnitState
    {
        /// <summary>
        /// A unit assigned to nothing.
        /// </summary>
        Free,
        Busy
    }
}
