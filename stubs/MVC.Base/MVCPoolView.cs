// Stand-in for the maker's MVC framework pooled view (MVC.Base.Runtime.Abstract.View): a view with an object pool;
// objects are spawned by key from the prefab Resources holds under that key, and parked under the pool root.
using System.Collections.Generic;
using MVC.Base.Runtime.Abstract.Function;
using UnityEngine;

namespace MVC.Base.Runtime.Abstract.View
{
    public class MVCPoolView : MVCView
    {
        protected readonly ViewPool _pool;

        public MVCPoolView() => _pool = new ViewPool(this);

        internal void DespawnAll()
        {
            foreach (var pod in _pool.Pods.Values)
            foreach (var instance in pod.instances)
                if (instance && instance.activeSelf) _pool.Despawn(instance);
        }
    }

    /// <summary>The pooled instances of one key.</summary>
    public class PooledObjectData
    {
        public GameObject prefab;
        public readonly List<GameObject> instances = new List<GameObject>();

        public void Dispose()
        {
            foreach (var instance in instances)
                if (instance) Object.Destroy(instance);
            instances.Clear();
        }
    }

    public class ViewPool
    {
        private readonly MVCView _owner;

        public ViewPool(MVCView owner) => _owner = owner;

        public Transform Root { get; set; }
        public Dictionary<string, PooledObjectData> Pods { get; } = new Dictionary<string, PooledObjectData>();

        public void CreatePool()
        {
            if (Root) return;
            Root = new GameObject("[Pool]").transform;
            Root.SetParent(_owner.transform, false);
        }

        /// <summary>An inactive instance of the key, or a new one of the prefab registered under the key.</summary>
        public GameObject Spawn(string key)
        {
            CreatePool();
            if (!Pods.TryGetValue(key, out var pod)) Pods[key] = pod = new PooledObjectData { prefab = Resources.Load<GameObject>(key) };
            var go = pod.instances.Find(i => i && !i.activeSelf);
            if (!go)
            {
                go = Object.Instantiate(pod.prefab, Root);
                go.name = key;
                pod.instances.Add(go);
            }

            go.SetActive(true);
            foreach (var poolable in go.GetComponents<IPoolable>())
            {
                poolable.PoolKey = key;
                poolable.OnGetFromPool();
            }

            return go;
        }

        public void Despawn(GameObject go)
        {
            foreach (var poolable in go.GetComponents<IPoolable>()) poolable.OnReturnFromPool();
            go.SetActive(false);
            if (Root) go.transform.SetParent(Root, false);
        }
    }
}
