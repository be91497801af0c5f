using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.ControllerCommand;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Util;
using UnityEngine;

namespace Runtime.Model
{
    public class GameModel : IGameModel
    {
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public RD_GameStatus Status { get; } = ScriptableObject.CreateInstance<RD_GameStatus>();
        public RD_PoolHelper PoolHelper { get; private set; }

        [PostConstruct]
        private void OnPostConstruct()
        {
            // Uses the first RD_PoolHelper asset under the config path; First throws when none
            // exists.
            PoolHelper = Resources
                .LoadAll<RD_PoolHelper>(DataKey.ResourceConfigBasePath)
                .First();
        }

        public void Clear()
        {
            Status.Reset();
        }

        public bool HasSaveData(string saveName, string key) => this.Exists(saveName + "_" + key);

        public GameModes GetRunningGameMode() => (GameModes)levelConfigDataModel.GameMode;

        public List<Transform> StackTransformList { get; } = new List<Transform>();
        public LevelStopwatch LevelStopwatch { get; } = new LevelStopwatch();

        /// <summary>
        /// A stage is a section of the level, counted from one.
        /// </summary>
        public int CurrentStageOrder => runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex + 1;
        public int SelectedLevelIndex => playerModel.currentLevelIndex;
        public LevelSuccessStateParams LevelSuccessStateParams { get; } = new LevelSuccessStateParams();

        /// <summary>
        /// A won combat goes back to idle in every section: the level ends when its last flag is
        /// captured (HandleEnemyFlagInteractableCommand).
        /// </summary>
        public SequenceCommand LevelSuccessSequenceCommand => new SequenceCommand(levelSignals.LevelSuccess.Dispatch);
        public SequenceCommand LevelFailSequenceCommand => new SequenceCommand(levelSignals.LevelFail.Dispatch);
        public SequenceCommand StageSuccessSequenceCommand => new SequenceCommand(gameplaySignals.OnIdleStarted.Dispatch);

        public bool CanChangeLevel() => false;

        public void HandleSecretStageWin()
        {
            StageSuccessSequenceCommand.GetCommandInstance().Execute();
        }

        /// <summary>
        /// The player's wallet, one amount per currency: grey tags, yellow tags, ammo.
        /// </summary>
        public int MechanicalGoldAmount => playerModel.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY);
        public int MechanicalGemAmount => playerModel.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_YELLOW);
        public int MechanicalElBisAmount => playerModel.PlayerCurrency.GetCurrency(CurrencyType.AMMO);
    }
}
