using System.Collections.Generic;
using Cinemachine;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using UnityEngine;

namespace Runtime.Managers
{
    /// <summary>
    /// Answers which mounts of a building are spent and why a building is locked.
    /// </summary>
    public class MountManager
    {
        public static MountManager Instance { get; } = new MountManager();

        /// <summary>
        /// One entry per mount the building holds: true once that mount is spent.
        /// </summary>
        public List<bool> GetMountsStatus(IRuntimeHqModel runtimeHqModel, HqBuildingVo buildingVo) => buildingVo switch
        {
            MountBuildingVo mountBuildingVo => new List<bool> { !mountBuildingVo.isMountPresent },
            AirportHqBuildingVo airportHqBuildingVo => new List<bool> { airportHqBuildingVo.isPlaneDestroyed },
            _ => new List<bool>()
        };

        public bool CheckLock(HqBuildingVo buildingVo) => CheckLockType(buildingVo) != LockedReason.None;

        /// <summary>
        /// A destroyed plane waits for its repair timer.
        /// </summary>
        public LockedReason CheckLockType(HqBuildingVo buildingVo) =>
            buildingVo is AirportHqBuildingVo { isPlaneDestroyed: true } ? LockedReason.Timer : LockedReason.None;

        public CinemachineVirtualCamera GetCargoCamera(GameObject cargoRoot) => cargoRoot.GetComponentInChildren<CinemachineVirtualCamera>();
    }
}
