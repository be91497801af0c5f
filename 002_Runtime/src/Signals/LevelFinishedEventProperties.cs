namespace Runtime.Signals
{
    /// <summary>
    /// Payload of LevelSignals.LevelFinishedEvent, sent when a section is completed.
    /// </summary>
    public struct LevelFinishedEventProperties
    {
        public int LevelIndex;
        public bool IsEventLevel;
        public bool IsTutorialLevel;
        public bool ItemCount;
        public int TotalGoldAmount;
        public int TotalGemAmount;
        public int TotalElBisAmount;
        public int GameMode;
        public int FootballRandomNum;
        public int RoomNumber;
    }
}
