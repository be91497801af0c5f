using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Entity.Detector
{
    /// <summary>
    /// RequireComponent makes Unity add a Collider on attach and blocks removing it while this
    /// component stays.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class DetectorTrigger : MonoBehaviour
    {
        /// <summary>
        /// A HashSet holds each entity at most once, so a repeated enter for the same entity adds
        /// nothing.
        /// </summary>
        [SerializeField] public HashSet<BaseEntityMono> vicinity;
        public TriggerUtil triggerUtil;

        public void SetRadius(float radius) { }

        public void ClearVicinity() { }

        void OnEnable() { }

        void OnDisable() { }

        private void OnExit(Collider obj) { }

        private void OnEnter(Collider obj) { }

        void AutoFind() { }
    }
}
