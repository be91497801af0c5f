/*
 * Position and rotation offset vectors for one AvatarIKGoal.
 */
using UnityEngine;

namespace LanlerelAnimations.Weapons
{
    public struct IKGoalOffsets
    {
        public AvatarIKGoal ikGoal;
        public Vector3 PositionOffset;
        public Vector3 RotationOffset;
    }
}
