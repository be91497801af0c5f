using System.Collections.Generic;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Effectors
{
    /// <summary>
    /// Leader aura. It holds a unit list and a multiplier, and uses a trigger for entering and
    /// leaving.
    /// </summary>
    public class LeaderEffect : MonoBehaviour
    {
        [SerializeField] private TriggerUtil triggerUtil;
        [SerializeField] private ParticleSystem mainParticle;
        [SerializeField] private ParticleSystem subParticle;

        private List<BaseUnitMono> _units;
        /// <summary>
        /// Stored multiplier. SetMultiplier leaves it unchanged, so it stays at zero.
        /// </summary>
        private float _multiplier;

        public void SetMultiplier(float mul)
        {
        }

        public void SetRadius(float radius)
        {
        }

        private void Awake()
        {
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Empty, so units that leave the trigger are never removed from _units.
        /// </summary>
        private void OnExit(Collider obj)
        {
        }

        private void OnEnter(Collider obj)
        {
        }
    }
}
