using System.Linq;
using Runtime.Entity.Units;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Manager
{
    /// <summary>
    /// Entry point to the managers the entities look up: prefabs and configs, and targets.
    /// </summary>
    public class ManagerProvider
    {
        public static ManagerProvider Instance = new ManagerProvider();

        public PoolManager PoolManager = new PoolManager();
        public TargetManager TargetManager = new TargetManager();
    }

    public class PoolManager
    {
        /// <summary>
        /// The first loaded asset of type T, or the first prefab carrying a T component.
        /// </summary>
        public T GetPrefab<T>() where T : Object
        {
            var asset = Resources.LoadAll<T>("").FirstOrDefault();
            if (asset || !typeof(Component).IsAssignableFrom(typeof(T))) return asset;
            return Resources.LoadAll<GameObject>("").Select(prefab => prefab.GetComponent<T>()).FirstOrDefault(component => component);
        }
    }

    public class TargetManager
    {
        /// <summary>
        /// Finds the closest living unit of another team within range of the seeker.
        /// </summary>
        public bool TryToTarget(GameObject seeker, float range, out Vector3 point)
        {
            var found = SpatialHashGridSystem.GetClosest(Object.FindObjectsOfType<BaseUnitMono>(), seeker.GetComponentInParent<BaseUnitMono>(),
                seeker.transform.position, range, out var closest);
            point = found ? closest.transform.position : Vector3.zero;
            return found;
        }
    }
}
