using System.Linq;
using Runtime.Entity.Units;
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
            point = Vector3.zero;
            var self = seeker.GetComponentInParent<BaseUnitMono>();
            var closestDistance = range;
            var found = false;
            foreach (var unit in Object.FindObjectsOfType<BaseUnitMono>())
            {
                if (unit == self || unit.isDead || unit.unitVo == null || (self && self.unitVo != null && unit.unitVo.team == self.unitVo.team)) continue;
                var distance = Vector3.Distance(unit.transform.position, seeker.transform.position);
                if (distance > closestDistance) continue;
                closestDistance = distance;
                point = unit.transform.position;
                found = true;
            }

            return found;
        }
    }
}
