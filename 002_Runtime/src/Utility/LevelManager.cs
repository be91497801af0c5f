using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Utility
{
    /// <summary>
    /// Level state read by the units: the level's behaviour switches, waypoints and kill points.
    /// </summary>
    public class LevelManager
    {
        public static LevelManager instance = new LevelManager();

        public LevelData levelData = new LevelData();
        public Transform[] waypoints = new Transform[0];
        public bool isLevelOnGoing = true;
        public int killPoints;

        public bool LevelIsOnGoing() => isLevelOnGoing;

        public void KillPointGiveFromPool(Vector3 position, int amount) => killPoints += amount;

        public void FirePlanet(FirsePlanet planet) => planet.armedAt = Time.time;

        public class LevelData
        {
            public int enemyDangerousMode;
            public int noCorpseMode;
            public int passingCountBehaviour;
        }
    }

    /// <summary>
    /// A target that is set off by explosions; armedAt is the time it was set off.
    /// </summary>
    public class FirsePlanet : BaseUnitMono
    {
        public float armedAt;
    }
}
