/*
 * Keeps the set of unlocked building names and writes it to player prefs after every change. The
 * set is loaded when the object is constructed. Marking, unmarking or clearing a name saves the
 * whole set, wrapped in a BuildingUnlockHistoryVo.
 */
using System.Collections.Generic;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject.Wrapper;

namespace Runtime.Model.Headquarters
{
    public class BuildingUnlockHistoryModel : IBuildingUnlockHistoryModel, ISaveLoad
    {
        private HashSet<string> _hasUnlocked;
        
        public bool HasUnlockedBuilding(string buildingName)
        {
            return _hasUnlocked.Contains(buildingName);
        }

        [PostConstruct]
        private void OnPostConstruct()
        {
            Load();
        }

        public void SetBuildingUnlocked(string buildingName)
        {
            // A name that is already present leaves the set unchanged, but the set is still saved.
            _hasUnlocked.Add(buildingName);
            Save();
        }

        public void ResetBuildingUnlocked(string buildingName)
        {
            _hasUnlocked.Remove(buildingName);
            // Removing a name that is not in the set changes nothing, and the save still runs.
            Save();
        }

        /// <summary>
        /// Reads the stored record afresh on each call. A missing record or list makes the lifted
        /// comparison false, so the result is false.
        /// </summary>
        public bool HasSavedProgress => this.LoadPlayerPrefs<BuildingUnlockHistoryVo>()?.hasUnlocked?.Count > 0;

        public void Save()
        {
            var vo = new BuildingUnlockHistoryVo
            {
                hasUnlocked = _hasUnlocked
            };
            
            this.SavePlayerPrefs(vo);
        }

        public void Load()
        {
            _hasUnlocked = this.LoadPlayerPrefs<BuildingUnlockHistoryVo>().hasUnlocked;
        }

        public void Clear()
        {
            _hasUnlocked.Clear();
            Save();
        }
    }
}
