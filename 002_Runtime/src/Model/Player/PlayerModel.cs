using System;
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Stack;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Model.Player
{
    public class PlayerModel : IPlayerModel, ISaveLoad
    {
        /// <summary>
        /// The stored preference key; renaming it makes existing saved progress unreachable.
        /// </summary>
        private const string playerDataKey = "player_data";
        private PlayerVo _playerVo = new PlayerVo();

        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }

        /// <summary>
        /// What the player keeps between sessions; the wallet starts with every currency at zero.
        /// </summary>
        [Serializable]
        private class PlayerVo
        {
            public int loadLevelIndex;
            public int currentLevelIndex;
            public int playerRankIndex;
            public bool currentLevelHasSavedProgress;
            public CurrencyVo playerCurrency = new CurrencyVo
            {
                currencies = Enum.GetValues(typeof(CurrencyType)).Cast<CurrencyType>()
                    .Select(currencyType => new CurrencyItemVo { currencyType = currencyType }).ToList()
            };
            public MountType currentMount;
            public bool soundEnabled = true;
            public bool hapticEnabled = true;
            public string lastAppVersion;
            public PlayerData playerData = new PlayerData();
        }

        [PostConstruct]
        private void OnPostConstruct()
        {
            // Loaded at construction, so settings and progress are there before any level loads.
            Load();
        }

        public int loadLevelIndex { get => _playerVo.loadLevelIndex; set => _playerVo.loadLevelIndex = value; }
        public int currentLevelIndex { get => _playerVo.currentLevelIndex; set => _playerVo.currentLevelIndex = value; }
        public int playerRankIndex { get => _playerVo.playerRankIndex; set => _playerVo.playerRankIndex = value; }
        public bool currentLevelHasSavedProgress { get => _playerVo.currentLevelHasSavedProgress; set => _playerVo.currentLevelHasSavedProgress = value; }
        public CurrencyVo PlayerCurrency => _playerVo.playerCurrency;
        public MountType currentMount { get => _playerVo.currentMount; set => _playerVo.currentMount = value; }
        public bool SoundEnabled { get => _playerVo.soundEnabled; set => _playerVo.soundEnabled = value; }
        public bool HapticEnabled { get => _playerVo.hapticEnabled; set => _playerVo.hapticEnabled = value; }
        public string LastAppVersion { get => _playerVo.lastAppVersion; set => _playerVo.lastAppVersion = value; }

        /// <summary>
        /// Debug switching starts from the level in play and reaches every configured level.
        /// </summary>
        public int TempSelectedLevel => currentLevelIndex;
        public int TempLevelUpToProceed => TotalLevel;
        public int TotalLevel => levelConfigDataModel.levelConfigData.levels.Length;

        public void IncreaseRank() => playerRankIndex++;

        public PlayerController PlayerController { get; } = new PlayerController();
        public PlayerUnitMonoRefs PlayerUnitMonoRefs { get; } = new PlayerUnitMonoRefs();
        /// <summary>
        /// The grey tags he carries, as the ammo building draws them from him.
        /// </summary>
        public CurrencyStack PlayerAttachableStack =>
            new CurrencyStack(PlayerCurrency, CurrencyType.DOG_TAG_GREY, CurrencySource.AMMO_PRODUCER, PlayerController.PlayerAttachableStackRoot);
        [Inject] public ModelSignals ModelSignals { get; set; }
        public float hqDeliverTime => 0.1f;
        public ReactiveValue<int> EnergyValue { get; } = new ReactiveValue<int>();
        public StartingHqLevelData StartingHQLevelData { get; } = new StartingHqLevelData();

        public RuntimePlayerData RuntimeData { get; } = new RuntimePlayerData();
        public PlayerData PlayerData => _playerVo.playerData;

        /// <summary>
        /// The game has no event levels, and its first level is the one that teaches.
        /// </summary>
        public int CurrentEventLevelIndex => -1;
        public bool IsTutorial => currentLevelIndex == 0;
        public int UnitPerLevelRandomSeedInterval => 0;
        public Dictionary<UpgradeType, int> UpgradeData { get; } = new Dictionary<UpgradeType, int>();

        public bool HasSavedProgress => this.Exists(playerDataKey);

        public void Save()
        {
            this.SavePlayerPrefs(playerDataKey, _playerVo);
        }

        public void Load()
        {
            // With nothing stored a fresh PlayerVo is loaded.
            this.LoadPlayerPrefs(playerDataKey, out _playerVo);
        }

        public void Clear()
        {
            PlayerPrefs.DeleteKey(playerDataKey);
            Load();
        }
    }
}
