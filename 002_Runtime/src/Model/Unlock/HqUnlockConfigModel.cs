namespace Runtime.Model.Unlock
{
    using Data.UnityObject;
    using UnityEngine;

    public class HqUnlockConfigModel : IHqUnlockConfigModel
    {
        private CD_HqUnlockConfig _unlockConfig;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _unlockConfig =
                Resources.Load<CD_HqUnlockConfig>(
                    AssetConfigLocationHelper.GetAssetConfigPath(typeof(CD_HqUnlockConfig)));
        }

        /// <summary>
        /// Returns the first entry whose placement name matches exactly (case counts), or an empty
        /// entry (no required buildings) when nothing matches, so callers must check for that.
        /// </summary>
        public CD_HqUnlockConfig.UnlockConfig GetRequirements(string name)
        {
            return System.Array.Find(_unlockConfig.unlockConfig, x => x.referencedBuildingPlacementName == name);
        }
    }
}
