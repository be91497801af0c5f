/*
 * Tracks the entities whose colliders are inside this object's trigger. A TriggerUtil, taken from
 * the same object when unassigned, feeds it enter and exit events. The set is emptied on disable,
 * so it starts fresh on each enable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Entity.Detector
{
    [RequireComponent(typeof(Collider))]
    public class DetectorTrigger : MonoBehaviour
    {
        [SerializeField] public HashSet<BaseEntityMono> vicinity;
        public TriggerUtil triggerUtil;

        public void SetRadius(float radius)
        {
            // Only a SphereCollider's radius changes; other collider types are left as they are.
            if (triggerUtil.triggerCollider is SphereCollider sphereCollider) sphereCollider.radius = radius;
        }

        public void ClearVicinity() => vicinity.Clear();

        void OnEnable()
        {
            AutoFind();
            // Unity does not serialize HashSet, so the set is built here on first enable.
            vicinity ??= new HashSet<BaseEntityMono>();
            triggerUtil.OnTriggerEnterEvent += OnEnter;
            triggerUtil.OnTriggerExitEvent += OnExit;
        }

        void OnDisable()
        {
            triggerUtil.OnTriggerEnterEvent -= OnEnter;
            triggerUtil.OnTriggerExitEvent -= OnExit;
            ClearVicinity();
        }

        private void OnExit(Collider other)
        {
            // Looks up the entity on the collider or its parents, so a child collider stands for
            // its entity.
            var entity = other.GetComponentInParent<BaseEntityMono>();
            if (entity) vicinity.Remove(entity);
        }

        private void OnEnter(Collider other)
        {
            var entity = other.GetComponentInParent<BaseEntityMono>();
            if (entity) vicinity.Add(entity);
        }

        void AutoFind()
        {
            if (!triggerUtil) triggerUtil = GetComponent<TriggerUtil>();
        }
    }
}
