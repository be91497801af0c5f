/*
 * Serializable save shapes plus two writers that turn data into JSON with Unity's JsonUtility and
 * store it under a fixed PlayerPrefs key. Each writer overwrites the previous value under its key
 * and flushes the prefs at once. JsonUtility only writes public fields of types marked
 * Serializable, which is why the models are plain field holders.
 */
using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Player;
using UnityEngine;

namespace DataModel
{
    /// <summary>
    /// One save of the game, stamped with the version that wrote it.
    /// </summary>
    [Serializable]
    public class SaveGameModel
    {
        public string Version;
        public PlayerData PlayerData;
        public RuntimePlayerData RuntimePlayerData;
        public MechanicSaveData UnitSaveData;
        public MechanicSaveData BuildingUnitSaveData;
        public int SaveSequence;
        public AllLevelsTimerModel SaveTimerData;
    }

    /// <summary>
    /// The units of each stack, one list per stack.
    /// </summary>
    [Serializable]
    public class MechanicSaveData
    {
        /// <summary>
        /// Starts empty rather than null, so callers can add groups straight away.
        /// </summary>
        public List<List<UnitVo>> MechanicGroupItems = new List<List<UnitVo>>();
    }

    public static class SaveGameSaveSystem
    {
        public const string SaveKey = "save_game";

        public static void SaveGameData(SaveGameModel saveGameModel)
        {
            // Replaces whatever was stored under the key before; nothing is merged.
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(saveGameModel));
            // Writes the prefs to storage now instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }
    }

    public static class HqSaveSystem
    {
        public const string SaveKey = "save_hq";

        [Serializable]
        private class HqSaveData
        {
            /// <summary>
            /// A wrapper object is needed because JsonUtility cannot serialize a bare list as the
            /// top-level value.
            /// </summary>
            public List<HqBuildingVo> buildings;
        }

        public static void SaveHqData(IEnumerable<HqBuildingVo> buildings)
        {
            // The input is copied into a new list here, so a lazy sequence is enumerated exactly
            // once.
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(new HqSaveData { buildings = new List<HqBuildingVo>(buildings) }));
            PlayerPrefs.Save();
        }
    }
}
