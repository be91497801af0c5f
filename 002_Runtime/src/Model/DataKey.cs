namespace Runtime.Model
{
    /// <summary>
    /// Where the models find their configs under Resources, and the PlayerPrefs keys they save under.
    /// </summary>
    public static class DataKey
    {
        public const string ResourceConfigBasePath = "Data/Config";
        public const string PlayerPrefsSaveSlotKey = "save_slot_0_";
        public const string UnitStackData = "unit_stack_data";
        public const string BuildingsData = "runtime_hq_buildings";
    }
}
