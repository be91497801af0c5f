/*
 * Two string keys, one for the upgrade model and one for its level.
 */
namespace Runtime.Model.Upgrade
{
    public static class UpgradeConstants
    {
        public const string UPGRADEMODEL_KEY = "runtime_upgrade_model";
        public const string UPGRADEMODEL_LEVEL_KEY = "runtime_upgrade_model_level";
    }
}
