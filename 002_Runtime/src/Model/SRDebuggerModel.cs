/*
 * Backs a debug options panel in which public methods act as buttons and public properties as
 * editable fields, grouped by SRDebugger's Category attribute. Collaborators arrive by property
 * injection, so the methods using them only work once injection has run. Level switching and air
 * support just dispatch debugger signals for listeners elsewhere. Settings properties read and
 * write the static Settings store, while battle actions change the injected unit model directly
 * and save it.
 */
namespace Runtime.Model
{
    using Cinemachine;
    using System;
    using Runtime.Controller;
    using Runtime.Data.ValueObject;
    using Runtime.Model.Headquarters;
    using Runtime.Model.Level;
    using Runtime.Model.Player;
    using Runtime.Model.Unit;
    using Runtime.Signals;
    using SRDebugger;
    using UnityEngine;

    using Random = UnityEngine.Random;

    [Serializable]
    public class SRDebuggerModel
    {
        [Inject] private MountSignals mountSignals { get; set; }

        [Inject] private IPlayerModel playerModel { get; set; }

        [Inject] private DebuggerSignals debuggerSignals { get; set; }

        [Inject] private GameplaySignals gameplaySignals { get; set; }

        [Inject] private LevelSignals levelSignals { get; set; }

        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IGameModel gameModel { get; set; }
        [Inject] private GameSignals gameSignals { get; set; }
        public void ABPanel()
        {
        }

        public void MediationDebugger()
        {

        }
        
        /// <summary>
        /// Read only when SwitchLevel runs, so editing it alone has no effect.
        /// </summary>
        [Category("Level Spawner")]
        public int levelIndex { get; set; } = 0;

        [Category("Level Spawner")]
        public void SwitchLevel()
        {
            // The index is passed on unchecked, so listeners receive any integer typed into the
            // panel, negatives included.
            debuggerSignals.OnSwitchLevelClick.Dispatch(levelIndex);
        }

        [Category("Game Setting/Performance")]
        public bool NOADS
        {
            get { return Settings.isFirstLoad; }
            set { Settings.isFirstLoad = value; }
        }

        [Category("Game Setting/Performance")]
        public bool useSRPBatcher
        {
            get { return Settings.useSrpBatcher; }
            // Saves right after the assignment, so the new value is persisted without a separate
            // save call.
            set
            {
                Settings.useSrpBatcher = value;
                Settings.Save();
            }
        }

        [Category("Game Setting/Performance")]
        public bool dynamicBatching
        {
            get { return Settings.dynamicBatching; }
            set
            {
                Settings.dynamicBatching = value;
                Settings.Save();
            }
        }

        /// <summary>
        /// Static, so every instance shares this flag and it can be read without an instance;
        /// makeFriendlySoldiersOp only exposes it to the panel.
        /// </summary>
        public static bool makeFriendlySoldiersOverPowered = false;

        [Category("BattleSimulator")]
        public void Add10Grey()
        {
            var enemies = runtimeUnitModel.AllUnits.FindAll(vo =>
            {
                return vo.unitStatsVo.unitLevel == 1 && IsEnemy(vo);
            });
        }

        [Category("BattleSimulator")]
        public void Add10Yellow()
        {
            var enemies = runtimeUnitModel.AllUnits.FindAll(vo =>
            {
                return vo.unitStatsVo.unitLevel == 2 && IsEnemy(vo);
            });
        }

        [Category("BattleSimulator")]
        public bool makeFriendlySoldiersOp
        {
            get { return makeFriendlySoldiersOverPowered; }
            set { makeFriendlySoldiersOverPowered = value; }
        }

        [Category("BattleSimulator")]
        public void SnapFinger()
        {
            // Takes just the first unit in list order that is an enemy, has a live active game
            // object and has a level above zero; when none matches, nothing changes.
            var unit = runtimeUnitModel.AllUnits.Find(x =>
                IsEnemy(x) && x.gameObjectRef && x.gameObjectRef.activeSelf && x.unitStatsVo.unitLevel > 0);
            if (unit != null)
            {
                // Deals damage equal to the unit's current health, then saves the unit model so
                // the change is written to storage.
                unit.unitStatsVo.ApplyDamage(unit.unitStatsVo.currentHealth);
                runtimeUnitModel.Save();
            }
        }

        public void SpawnAirSupport()
        {
            int rand = Random.Range(0, 4);
            debuggerSignals.OnSpawnAirSupportClick.Dispatch();
        }

        [Category("Game Setting")]
        public void EmulateAppUpdate()
        {
            // Only overwrites the stored current version with a fixed string; nothing else is
            // triggered here.
            Settings.appCurrentVersion = "11.1";
        }
        /// <summary>
        /// An enemy is a unit of another team than the player's.
        /// </summary>
        private bool IsEnemy(UnitVo unitVo) => unitVo.team != runtimeUnitModel.GetPlayer().team;

        public void ClearAllPlayerSave()
        {
            // Removes every PlayerPrefs key, including the ones the upgrade model uses.
            PlayerPrefs.DeleteAll();
            // The save on quit would write the live models back.
            gameSignals.OnApplicationExit.RemoveAllListeners();
            Application.Quit();
        }

    }
}
