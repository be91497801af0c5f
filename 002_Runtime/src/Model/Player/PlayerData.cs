using System;
using System.Collections.Generic;
using Runtime.Enums;

namespace Runtime.Model.Player
{
    /// <summary>
    /// The buildings opened to the player.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public List<BuildingType> buildings = new List<BuildingType>();

        public void Add(BuildingType buildingType) => buildings.Add(buildingType);

        public PlayerData UpdateValues() => this;

        public void Update(PlayerData values) => buildings = new List<BuildingType>(values.buildings);
    }

    /// <summary>
    /// Player state for the session: the interstitial timer flags.
    /// </summary>
    [Serializable]
    public class RuntimePlayerData
    {
        public AdTimerController AdTimerController = new AdTimerController();

        public RuntimePlayerData UpdateValues() => this;

        public void Update(RuntimePlayerData values) => AdTimerController = values.AdTimerController;
    }

    /// <summary>
    /// ShouldcalculateTheTimer lets the interstitial timer run; CoroutineIsBusy is set while an ad
    /// plays.
    /// </summary>
    [Serializable]
    public class AdTimerController
    {
        public bool ShouldcalculateTheTimer = true;
        public bool CoroutineIsBusy;
    }
}
