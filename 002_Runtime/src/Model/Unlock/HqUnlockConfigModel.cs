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
        /// Returns the first entry whose KeyName matches exactly (case counts), or null when
        /// nothing matches, so callers must check for null.
        /// </summary>
        public CD_HqUnlockConfig.UnlockConfig GetRequirements(string name)
        {
            return _unlockConfig.HqRequirementsList.Find(x => x.KeyName == name);
        }
    }
}
