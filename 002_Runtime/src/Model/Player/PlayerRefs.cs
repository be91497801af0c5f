using UnityEngine;

namespace Runtime.Model.Player
{
    /// <summary>
    /// The player's scene parts: where carried items stack, the player's speed and animator.
    /// </summary>
    public class PlayerController
    {
        public Transform PlayerAttachableStackRoot;
    }

    public class PlayerUnitMonoRefs
    {
        public float Speed;
        public Animator Animator;
    }

    public static class PlayerAnimationHelpers
    {
        public static readonly int IsUsingDispenser = Animator.StringToHash("isUsingDispenser");
    }
}
