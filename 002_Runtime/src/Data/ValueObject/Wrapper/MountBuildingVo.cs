/*
 * Saved data for a building that offers one mount per building level at a per-level price, and
 * tracks whether a mount is present and the combat round when one was last killed.
 */
using System;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class MountBuildingVo : HqBuildingVo
    {
        public MountType[] mountListPerLevel;
        public int[]       mountPricesPerLevel;
        public bool        isMountPresent;
        public int         lastMountKilledCombatRound;
        public CurrencyVo  mountPurchaseCurrencyVo;
        
        [NonSerialized]
        public bool isMountGrabbed;
        /// <summary>
        /// Set once a mount of this building has attacked.
        /// </summary>
        [NonSerialized] public bool IsAttackingOnce;
        
        public MountType GetClampedMountForCurrentBuildingLevel()
        {
            // Levels past the end of the list reuse the last mount; level 5 with 3 entries reads
            // index 2, and a negative level reads index 0.
            return mountListPerLevel[Mathf.Clamp(buildingStatsVo.buildingLevel, 0, mountListPerLevel.Length - 1)];
        }
        
        public int GetClampedMountPriceForCurrentBuildingLevel()
        {
            // Clamped the same way as the mount list, but against the price array's own length.
            return mountPricesPerLevel[Mathf.Clamp(buildingStatsVo.buildingLevel, 0, mountPricesPerLevel.Length - 1)];
        }
    }
}
