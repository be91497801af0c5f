using System;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class AirportHqBuildingVo : HqBuildingVo
    {
        /// <summary>
        /// Will not be serialized as it's supposed to be in items persistent state instead of base game entity
        /// </summary>
        [NonSerialized] public bool hasPlayerGrabbedPlane;
        
        /// <summary>
        /// These repair and bomb timers are saved with the building, unlike hasPlayerGrabbedPlane.
        /// </summary>
        public bool isPlaneDestroyed;
        public int bombCount;

        public float planeRemainingTimeToRepair;

        public float bombNextSpawnRemainingTime;
        
        public float planeRepairTime;
        public float bombSpawnTimePerItem;

        public int[] maxBombsPerLevel;


        public bool hasSetLevelInitialValues;

        /// <summary>
        /// Placement of the building's model in the HQ, copied from the building models data.
        /// </summary>
        [NonSerialized] public object buildingData;
        [NonSerialized] public int buildingLevel;
        [NonSerialized] public object Entity;
        [NonSerialized] public UnityObject.BuildingModelsDataUo buildingModelsDataUo;
        [NonSerialized] public UnityEngine.Transform hqBuildingModel;
        [NonSerialized] public UnityEngine.Vector3 localPosition, axis, corner, position, scale;
        [NonSerialized] public UnityEngine.Quaternion rotation;
        [NonSerialized] public bool isInited, isPlayerNear;

        /// <summary>
        /// Which airport this is, what it asks for now and the plane it holds.
        /// </summary>
        public Runtime.Model.Mount.AirportHqBuildingType AirportHqBuildingType;
        [NonSerialized] public Runtime.Model.Mount.ItemRequirementVo CurrentItemRequirementVo;
        [NonSerialized] public Runtime.Model.Mount.PlaneCollectableVo CurrentPlaneCollectableVo;

        /// <summary>
        /// There is no clamping: a level at or beyond the array length throws.
        /// </summary>
        public int GetCurrentLevelMaxBombs()
        {
            return maxBombsPerLevel[buildingStatsVo.buildingLevel];
        }
    }
}
