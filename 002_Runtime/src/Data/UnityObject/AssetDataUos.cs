using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    /// <summary>
    /// Asset data an updater is started with: the building models, a warp and a ready particle.
    /// </summary>
    public class BuildingModelsDataUo : ScriptableObject
    {
        public List<AirportHqBuildingVo> buildingModels = new List<AirportHqBuildingVo>();
    }

    public class WarpAssetDataUo : ScriptableObject
    {
        public WarpActionTypes actionType;
    }

    public class ParticleAssetDataUo : ScriptableObject
    {
        public ParticleSystem particleSystem;
    }
}
