/*
 * Serializable description of one building slot: its placement name, pool key, stats, and local
 * position, rotation and scale.
 */
using System;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct BuildingPlacement
    {
        [SerializeField] public string placementName;
        [SerializeField] public PoolKey buildingPoolKey;
        [SerializeField] public BuildingStatsVo buildingStatsVo;
        [SerializeField] public Vector3 localPosition;
        /// <summary>
        /// A default struct leaves rotation as (0,0,0,0) and scale as zero, so each entry needs
        /// these filled in.
        /// </summary>
        [SerializeField] public Quaternion localRotation;
        [SerializeField] public Vector3 localScale;
        /// <summary>
        /// This field is public, so Unity serializes it without [SerializeField].
        /// </summary>
        public bool resetValuesOnLevelSuccess;
    }
}
