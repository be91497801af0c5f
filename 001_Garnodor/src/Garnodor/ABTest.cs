using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garnodor
{
    /// <summary>
    /// One A/B test from the settings. The player's group is drawn once by the groups' probabilities and kept in
    /// PlayerPrefs under the test name.
    /// </summary>
    [Serializable]
    public class ABTest
    {
        public string name;
        public List<ABTestGroup> groups = new List<ABTestGroup>();
        [NonSerialized] public int groupID;
        [NonSerialized] public float probability = 1f;
        [NonSerialized] public bool active = true;

        public ABTest()
        {
        }

        public ABTest(string name, List<ABTestGroup> groups)
        {
            this.name = name;
            this.groups = groups;
            if (PlayerPrefs.HasKey(name))
                groupID = PlayerPrefs.GetInt(name);
            else
                for (var roll = UnityEngine.Random.value; groupID < groups.Count - 1 && (roll -= groups[groupID].probability) > 0;) groupID++;
            log();
        }

        public string groupName => groups[groupID].name;

        /// <summary>
        /// Keeps the group for later sessions and prints it.
        /// </summary>
        public void log()
        {
            PlayerPrefs.SetInt(name, groupID);
            Debug.Log($"GarnoDorSDK: AB test {name} group {groupID} ({groupName}), active {active}");
        }
    }

    [Serializable]
    public class ABTestGroup
    {
        public string name;
        [NonSerialized] public float probability;
    }
}
