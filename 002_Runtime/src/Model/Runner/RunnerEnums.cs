namespace Runtime.Model.Runner
{
    public enum HqBuildingType
    {
        None,
        /// <summary>
        /// The HQ area that holds units which are not for sale.
        /// </summary>
        DontBuyHqArea,
        /// <summary>
        /// Building kinds the first-tent tutorial locks and unlocks.
        /// </summary>
        Dispenser,
        Resource,
        Tent,
        Manufacture,
        Unit,
        MiniGame,
        GrandPrize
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
