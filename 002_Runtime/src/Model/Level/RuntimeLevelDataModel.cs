/*
 * Keeps the current level's runtime state and persists two records, the level data and the
 * grounded dog tags, under two separate player-prefs keys. Save writes both records, and Load
 * replaces both fields with what was read. Clear empties both records in place and deletes both
 * keys. Every other property is plain in-memory state that is never saved here.
 */
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;

namespace Runtime.Model.Level
{
    public class RuntimeLevelDataModel : IRuntimeLevelDataModel, ISaveLoad
    {
        private const string levelDataKey = "runtime_level_data";
        private const string groundedTagDataKey = "runtime_level_data_ground_tags";
        private RuntimeLevelDataVo _runtimeLevelDataVo = new();
        private GroundedDogTagsVo _groundedDogTagsVo = new();

        /// <summary>
        /// Save writes both keys, but this check looks only at the level data key.
        /// </summary>
        public bool HasSavedProgress => this.Exists(levelDataKey);

        public void Save()
        {
            this.SavePlayerPrefs(levelDataKey, _runtimeLevelDataVo);
            this.SavePlayerPrefs(groundedTagDataKey, _groundedDogTagsVo);
        }

        public void Load()
        {
            this.LoadPlayerPrefs<RuntimeLevelDataVo>(
                levelDataKey,
                out var loadedLevelData
            );
            this.LoadPlayerPrefs<GroundedDogTagsVo>(
                groundedTagDataKey,
                out var loadedGroundedDogTagsVo
            );

            // The fields are replaced rather than filled, so objects handed out earlier through
            // runtimeLevelDataVo or groundedDogTags keep their old contents.
            _runtimeLevelDataVo = loadedLevelData;
            _groundedDogTagsVo = loadedGroundedDogTagsVo;
        }

        public void Clear()
        {
            // The stored preferences go too, so a Load before the next Save starts afresh. The null
            // checks allow fields a Load left null.
            _runtimeLevelDataVo?.dropPlacements?.Clear();

            _groundedDogTagsVo?.groundedDogTags?.Clear();
            // This does not call PlayerPrefs.Save, unlike UnitStackModel.Clear.
            PlayerPrefs.DeleteKey(levelDataKey);
            PlayerPrefs.DeleteKey(groundedTagDataKey);
        }

        public RuntimeLevelDataVo runtimeLevelDataVo => _runtimeLevelDataVo;
        public GroundedDogTagsVo groundedDogTags => _groundedDogTagsVo;
        public int CurrentLevel { get; set; }
        public int CurrentSaveSequence { get; }
        public int BigIceCreamStandCount { get; set; }
        public bool IsGameSceneLoaded { get; set; }
        public LevelData levelData { get; } = new LevelData();
        public Runtime.Enums.FailReason FailReason { get; set; }
        public bool AirstrikeState { get; set; }
        public bool ExplosionState { get; set; }
        public Runtime.Entity.Mounts.PlaneMount PlaneMount { get; set; }
        public Runtime.Entity.Mounts.PlaneMountSelectionLevelData PlaneMountSelectionLevelDatas { get; } = new Runtime.Entity.Mounts.PlaneMountSelectionLevelData();
        public Runtime.Entity.Mounts.PlayerLevelTransforms PlayerLevelTransforms { get; } = new Runtime.Entity.Mounts.PlayerLevelTransforms();
    }
}
