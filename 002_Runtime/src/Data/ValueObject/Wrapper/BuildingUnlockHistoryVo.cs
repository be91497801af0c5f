using System;
using System.Collections.Generic;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// The names of the buildings unlocked so far, kept in PlayerPrefs by BuildingUnlockHistoryModel.
    /// </summary>
    [Serializable]
    public class BuildingUnlockHistoryVo
    {
        public HashSet<string> hasUnlocked = new HashSet<string>();
    }
}
