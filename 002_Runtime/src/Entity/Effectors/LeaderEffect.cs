/*
 * Tracks the units whose colliders enter this effect's trigger and marks each combat unit with a
 * buff id while it stays inside. Awake creates the unit list and subscribes to the trigger events,
 * so it has to run before any trigger fires. GetComponentInParent maps a child collider to its
 * owning unit. Leaving the trigger or disabling the component clears the mark.
 */
using System.Collections.Generic;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Effectors
{
    public class LeaderEffect : MonoBehaviour
    {
        [SerializeField] private TriggerUtil triggerUtil;
        [SerializeField] private ParticleSystem mainParticle;
        [SerializeField] private ParticleSystem subParticle;

        private List<BaseUnitMono> _units;
        /// <summary>
        /// Stored multiplier, set through SetMultiplier.
        /// </summary>
        private float _multiplier;

        public void SetMultiplier(float mul)
        {
            _multiplier = mul;
        }

        public void SetRadius(float radius)
        {
            // Only a sphere trigger collider is resized; any other collider type makes this call
            // do nothing.
            if (triggerUtil.triggerCollider is SphereCollider sphereCollider) sphereCollider.radius = radius;
        }

        private void Awake()
        {
            _units = new List<BaseUnitMono>();
            triggerUtil.OnTriggerEnterEvent += OnEnter;
            triggerUtil.OnTriggerExitEvent += OnExit;
            mainParticle.Play();
        }

        private void OnDisable()
        {
            // Clears the buff id on every tracked unit before the list is emptied, so disabling
            // the effect leaves no unit marked.
            foreach (var unit in _units.ToArray()) SetBuffed(unit, false);
            _units.Clear();
        }

        /// <summary>
        /// Units that leave the trigger lose the leader buff.
        /// </summary>
        private void OnExit(Collider other)
        {
            var unit = other.GetComponentInParent<BaseUnitMono>();
            // Remove returns false for a unit that is not tracked, so such an exit returns before
            // touching the buff.
            if (!unit || !_units.Remove(unit)) return;
            SetBuffed(unit, false);
        }

        private void OnEnter(Collider other)
        {
            var unit = other.GetComponentInParent<BaseUnitMono>();
            // The Contains check keeps a unit with several colliders from being added twice, and
            // the sub particle plays only for a newly tracked unit.
            if (!unit || _units.Contains(unit)) return;
            _units.Add(unit);
            SetBuffed(unit, true);
            subParticle.Play();
        }

        private void SetBuffed(BaseUnitMono unit, bool isBuffed)
        {
            // Only a CombatUnit carries the id, 1 while buffed and 0 otherwise; other unit types
            // are tracked but left unchanged.
            if (unit is CombatUnit combatUnit) combatUnit.teamData.playerBuffId = isBuffed ? 1 : 0;
        }
    }
}
