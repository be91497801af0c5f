/*
 * Per-unit stats that add level, player control, detection, random offset and attack cooldown to
 * the base stats, with a clone that copies them.
 */
using System;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class UnitStatsVo : BaseStatsVo
    {
        public int   unitLevel;
        public bool  isControlledByPlayer;
        public float detectRange;
        public float randomOffset;
        public float attackCoolDown;
        
    
        /// <summary>
        /// healthLevels is an array, so the clone and the original share the same array.
        /// </summary>
        public override object Clone()
        {
            UnitStatsVo clonedVo =  new UnitStatsVo()
            {
                healthLevels     = healthLevels,
                maxHealth        = maxHealth,
                isGod            = isGod,
                attackCoolDown   = attackCoolDown,
                unitLevel        = unitLevel,
                isControlledByPlayer = isControlledByPlayer,
                detectRange      = detectRange,
                randomOffset     = randomOffset
            };
            // Current health goes in through SetHealth after the initializer, not as a field
            // assignment.
            clonedVo.SetHealth(currentHealth);
            return clonedVo;
        }
    }
}
