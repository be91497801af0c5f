using System;
using System.Collections.Generic;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.Constructable
{
    public enum BuildingStates
    {
        Idle,
        Collect
    }

    /// <summary>
    /// One placement of a unit or building, with the states its commands should run in.
    /// </summary>
    [Serializable]
    public class PlacementData
    {
        public string Developer;
        public bool CanOpen;
        /// <summary>
        /// (level index, spawner index) pairs in which the placement stays locked.
        /// </summary>
        public List<Tuple<int, int>> LevelsToLock = new List<Tuple<int, int>>();
        public Dictionary<BuildingStates, bool> ExecuteCommand = new Dictionary<BuildingStates, bool>();
    }

    /// <summary>
    /// An enemy spawner's runtime placements, keyed by placement index.
    /// </summary>
    public class EnemyRuntimeModel
    {
        public readonly Dictionary<int, PlacementData> RuntimePlacementModel;
        public readonly GameObject Prefab;

        public EnemyRuntimeModel(Dictionary<int, PlacementData> runtimePlacementModel, GameObject prefab = null)
        {
            RuntimePlacementModel = runtimePlacementModel;
            Prefab = prefab;
        }

        public void Dispose() => RuntimePlacementModel.Clear();
    }

    /// <summary>
    /// The placements an HQ building holds at runtime.
    /// </summary>
    public class HqRuntimeData
    {
        public BuildingType BuildingType;
        public List<PlacementData> BuildingUnitData = new List<PlacementData>();
    }

    /// <summary>
    /// Tells whether the player can upgrade or purchase a building; both answer false for every building.
    /// </summary>
    public class ErrorModel
    {
        public bool IsUpgradableBuilding(BuildingType buildingType) => false;
        public bool IsPurchasableBuilding(BuildingType buildingType) => false;
    }

    /// <summary>
    /// Takes the building buttons to force open; none is kept.
    /// </summary>
    public class UIController
    {
        public static readonly UIController Instance = new UIController();

        public void SetForceOpenedBtn(BuildingType buildingType) { }
    }
}
