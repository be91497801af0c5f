using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Helper
{
    public static class PoolArgs
    {
        public const string Pool_Poofs = "Pool_Poofs";
    }

    /// <summary>
    /// The effect pools by name; a pool is made the first time it is asked for.
    /// </summary>
    public class PoolRepository
    {
        public static readonly PoolRepository Instance = new PoolRepository();
        private readonly Dictionary<string, ShapePool> _pools = new Dictionary<string, ShapePool>();

        public ShapePool GetPool(string poolName)
        {
            if (!_pools.TryGetValue(poolName, out var pool) || !pool)
                _pools[poolName] = pool = new GameObject(poolName).AddComponent<ShapePool>();
            return pool;
        }
    }

    /// <summary>
    /// A pool of a visual effect; Spawn makes nothing.
    /// </summary>
    public class ShapePool : MonoBehaviour
    {
        public void Spawn(Vector3 position, Quaternion rotation)
        {
        }
    }
}
