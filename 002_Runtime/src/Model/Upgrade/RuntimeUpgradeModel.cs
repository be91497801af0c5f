/*
 * Keeps upgrade progress in a value object saved as JSON in PlayerPrefs and serves upgrade entries
 * from a config asset loaded from Resources. PostConstruct must run first, since it creates the
 * value object and loads the config. The current level also has its own key, which the getter
 * reads instead of the value object.
 */
namespace Runtime.Model.Upgrade
{
    using System;
    using Data.UnityObject;
    using Data.ValueObject;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class RuntimeUpgradeModel: IRuntimeUpgradeModel, ISaveLoad
    {
        private UpgradeVo _upgradeVo;
        private CD_UpgradeConfig _upgradeConfig;
        
        public bool HasSavedProgress
        {
            get { return PlayerPrefs.HasKey(UpgradeConstants.UPGRADEMODEL_KEY); }
        }

        public void Save()
        {
            PlayerPrefs.SetString(UpgradeConstants.UPGRADEMODEL_KEY, JsonUtility.ToJson(_upgradeVo));
        }

        public void Load()
        {
            // With no saved entry, the fresh object from PostConstruct stays in place.
            if(!HasSavedProgress) return;
            _upgradeVo =
                JsonUtility.FromJson<UpgradeVo>(PlayerPrefs.GetString(UpgradeConstants.UPGRADEMODEL_KEY, string.Empty));
        }

        public void Clear()
        {
            _upgradeVo = new UpgradeVo();
            // Also deletes the level key, so currentUpgradeLevel then returns PlayerPrefs' default
            // of 0.
            PlayerPrefs.DeleteKey(UpgradeConstants.UPGRADEMODEL_LEVEL_KEY);
            Save();
        }

        [PostConstruct]
        private void PostConstruct()
        {
            _upgradeVo = new UpgradeVo();
            _upgradeConfig =
                Resources.Load<CD_UpgradeConfig>(AssetConfigLocationHelper.GetAssetConfigPath(typeof(CD_UpgradeConfig)));
        }
        
        public int currentUpgradeLevel
        {
            get => PlayerPrefs.GetInt(UpgradeConstants.UPGRADEMODEL_LEVEL_KEY);
            set
            {
                _upgradeVo.CurrentUpgradeLevelIndex = value;
                // The level is stored twice, in the value object and under its own key, and both
                // are written on every set.
                PlayerPrefs.SetInt(UpgradeConstants.UPGRADEMODEL_LEVEL_KEY, value);
                PlayerPrefs.Save();
                Save();
            }
        }

        /// <summary>
        /// Valid indices run from 0 to upgradeCount - 1; others throw.
        /// </summary>
        public UpgradeConfigData GetUpgradeData(int index) => _upgradeConfig.upgradeVo.upgradeData[index];
        public int upgradeCount => _upgradeConfig.upgradeVo.upgradeData.Length;
    }
}
