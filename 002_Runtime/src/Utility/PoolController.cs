using System.Collections.Generic;
using Runtime.Entity;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Utility
{
    /// <summary>
    /// A pooled effect or projectile object.
    /// </summary>
    public class Poolable : MonoBehaviour
    {
        /// <summary>
        /// Seconds the object plays before it goes.
        /// </summary>
        public float lifeTime = 1f;

        private void Start() => Destroy(gameObject, lifeTime);
    }

    public class Projectile : Poolable
    {
        public int damage;
        public bool isFromPlayer;
        public Transform target;
        /// <summary>
        /// Units a second it flies on along its heading.
        /// </summary>
        public float speed = 30f;
        /// <summary>
        /// The team that fires it; it hurts the first living unit of another team it hits, and is put away.
        /// </summary>
        public int firedTeam;

        public void Activate(int damage, bool isFromPlayer, Transform target)
        {
            this.damage = damage;
            this.isFromPlayer = isFromPlayer;
            this.target = target;
        }

        private void Update() => transform.position += transform.forward * (speed * Time.deltaTime);

        private void OnTriggerEnter(Collider other)
        {
            var unit = other.GetComponentInParent<BaseUnitMono>();
            if (!unit || unit.isDead || unit.unitVo.team == firedTeam) return;
            unit.TakeDamage(damage);
            gameObject.SetActive(false);
        }
    }

    public static class PoolController
    {
        public static Poolable CreatePoolable(Poolable poolable, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            return Object.Instantiate(poolable, position, rotation, parent);
        }
    }

    public class ScenePoolManager
    {
        public static ScenePoolManager Instance = new ScenePoolManager();

        /// <summary>
        /// Damages once every entity with a collider on layerMask within radius of the source.
        /// </summary>
        public void SpawnExplosiveWithSound(float radius, Transform source, int damage, int layerMask)
        {
            var damaged = new HashSet<BaseEntityMono>();
            foreach (var hit in Physics.OverlapSphere(source.position, radius, layerMask))
            {
                var entity = hit.GetComponentInParent<BaseEntityMono>();
                if (entity && damaged.Add(entity)) entity.TakeDamage(damage);
            }
        }
    }

    public static class Utils
    {
        public static int OverlapSphere(Vector3 position, float radius, int layerMask, out Collider[] colliders)
        {
            colliders = Physics.OverlapSphere(position, radius, layerMask);
            return colliders.Length;
        }
    }

    public static class LayerMasks
    {
        public static int unitMask = ~0;
    }

    public static class Tags
    {
        public const string COMPONENT_IGNORE_COLOR_SWITCH = "IgnoreColorSwitch";
        public const string Tag_Collectable = "Collectable";
        public const string Tag_Untagged = "Untagged";
    }
}
