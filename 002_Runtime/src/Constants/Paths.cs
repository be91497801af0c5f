/*
 * Asset paths for the config files, all under Data/Config and written without file extensions, one
 * constant per config asset.
 */
namespace Runtime.Constants
{
    public static class Paths
    {
        // CONFIG
        public const string CD_SOUNDLIST  = "Data/Config/CD_SoundList";
        public const string CD_SCENE_CONTEXT_MAP  = "Data/Config/CD_SceneContextMap";
        public const string CD_LEVEL_CONFIG_DATA = "Data/Config/CD_LevelConfigData";
        /// <summary>
        /// The constant ends in _DATA, but the path ends at CD_UpgradeConfig, which is the class
        /// name, not the constant name.
        /// </summary>
        public const string CD_UPGRADE_CONFIG_DATA = "Data/Config/CD_UpgradeConfig";
        public const string CD_PLAYER_HQ_CONFIG_DATA = "Data/Config/CD_PlayerHqConfig";
        public const string CD_ENTITY_DATA = "Data/Config/CD_EntityData";
        public const string CD_HQ_BUILDING_PRICES = "Data/Config/CD_HqBuildingPrices";
        public const string CD_RANKS = "Data/Config/CD_Ranks";
        public const string CD_HQ_UNLOCK_CONFIG = "Data/Config/CD_HqUnlockConfig";
        public const string CD_PREFABS = "Data/Config/CD_Prefabs";
    }
}
