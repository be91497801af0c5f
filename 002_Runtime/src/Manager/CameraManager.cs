/*
 * Shared state that code reaches without injection: the camera's aim mode and targets, attack
 * button hooks, an origin transform, mount stand offsets and prefab spawning. CameraManager,
 * UiManager and CashController each hold one instance created when the type loads, so every caller
 * reads and writes the same fields.
 */
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Manager
{
    /// <summary>
    /// The camera's aim mode and the transforms it follows and looks at.
    /// </summary>
    public class CameraManager
    {
        public static CameraManager instance = new CameraManager();

        public bool aimMode;
        public Transform follow;
        public Transform lookAt;

        public void ChangeAimMode(bool isAimMode) => aimMode = isAimMode;

        /// <summary>
        /// Both targets are replaced together, so passing null for one clears it.
        /// </summary>
        public void ChangeTarget(Transform followTarget, Transform lookAtTarget)
        {
            follow = followTarget;
            lookAt = lookAtTarget;
        }
    }

    public class UiManager
    {
        public static UiManager instance = new UiManager();

        public InGamePanelView InGamePanel = new InGamePanelView();

        public class InGamePanelView
        {
            public PlayerAttacksButtonController playerAttacksButtonController = new PlayerAttacksButtonController();
        }

        public class PlayerAttacksButtonController
        {
            public void AddAttackBut(Object attacker) { }
            public void RemoveAttackBut(Object attacker) { }
        }
    }

    public static class EntryPoints
    {
        /// <summary>
        /// The check uses Unity's object truthiness, so once this transform is destroyed the next
        /// read of zero makes a fresh "EntryPoint".
        /// </summary>
        private static Transform s_zero;

        /// <summary>
        /// The entry point at the world origin.
        /// </summary>
        public static Transform zero => s_zero ? s_zero : s_zero = new GameObject("EntryPoint").transform;
    }

    public class CashController
    {
        public static CashController Instance = new CashController();

        /// <summary>
        /// Where the rider of a mount stands; every mount type gives a zero offset.
        /// </summary>
        public MountItemVo GetMountItemVo(MountType mountType) => new MountItemVo();

        public class MountItemVo
        {
            public Vector3 standOffset;
        }
    }

    public static class PoolExt
    {
        public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
        {
            var instance = Object.Instantiate(prefab, position, Quaternion.identity);
            // A copy takes the prefab's active state, so an inactive prefab would otherwise spawn
            // hidden.
            instance.gameObject.SetActive(true);
            return instance;
        }
    }
}
