/*
 * Holds bit flags and targets that say what an AI unit may do: move, aim and attack. Clone gives a
 * copy that can be changed without touching the source.
 */
using System;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class AIFeaturesVo : ICloneable
    {
        [Flags]
        public enum AIFlags
        {
            /// <summary>
            /// Flags start at bit 2, so the two lowest bits belong to none; combine with |, e.g.
            /// CAN_MOVE | CAN_ATTACK = 4 + 16 = 20.
            /// </summary>
            CAN_MOVE = 1 << 2,
            CAN_AIM = 1 << 3,
            CAN_ATTACK = 1 << 4,
            CAN_ATTACK_WHILE_MOVING = 1 << 5,
            CAN_MOVE_FOR_COMBAT = 1 << 6
        }
        
        public AIFlags aiFlags;
        public Vector3 destination;
        public Vector3 lookAtUponFinish;
        public bool usePathFindingIfAvailable;
        public bool allowAutonomousCombat;
        public bool prioritizePlayer;

        /// <summary>
        /// Each getter tests a single bit and ignores the others.
        /// </summary>
        public bool canMove => (aiFlags & AIFlags.CAN_MOVE) != 0;
        public bool canMoveForCombat => (aiFlags & AIFlags.CAN_MOVE_FOR_COMBAT) != 0;
        public bool canAim => (aiFlags & AIFlags.CAN_AIM) != 0;
        public bool canAttack => (aiFlags & AIFlags.CAN_ATTACK) != 0;

        /// <summary>
        /// Every field is a value type, so the copy shares no state with the source.
        /// </summary>
        public object Clone()
        {
            return new AIFeaturesVo
            {
                aiFlags = aiFlags,
                destination = destination,
                lookAtUponFinish = lookAtUponFinish,
                usePathFindingIfAvailable = usePathFindingIfAvailable,
                allowAutonomousCombat = allowAutonomousCombat,
                prioritizePlayer = prioritizePlayer
            };
        }
    }
}
