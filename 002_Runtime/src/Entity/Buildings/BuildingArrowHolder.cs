using UnityEngine;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// Arrows pointing at a building's models; some are shown only the first time a mount is used.
    /// </summary>
    public class BuildingArrowHolder : MonoBehaviour
    {
        public BuildingArrowWrapper[] buildingArrowWrappers = new BuildingArrowWrapper[0];
        public Transform[] buildingModels = new Transform[0];
    }

    [System.Serializable]
    public class BuildingArrowWrapper
    {
        public enum UseTypes
        {
            Always,
            MountOnlyFirstTime
        }

        public UseTypes useType;
        public Vector3 localPosition;
    }
}
