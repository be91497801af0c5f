/*
 * A proximity mine that records units entering its trigger and, each frame, measures the distance
 * to the nearest counted one. Once that distance is inside triggerExplosionRadius, the mine hides
 * its model, plays its particle and a heavy haptic, and explodes at the end of that frame. The
 * explosion gathers colliders within explosionRadius on damageLayer. It picks laser damage, no
 * damage or a lethal hit by comparing the mask with exact single-layer masks. Colliders with a
 * FirsePlanet component are handed to LevelManager instead. OnUnitVoSet resets the tracked set and
 * the exploded flag, and it must run before the mine can trigger.
 */
using System.Collections;
using System.Collections.Generic;
using Lofelt.NiceVibrations;
using Runtime.Constants;
using Runtime.Controller;
using Runtime.Data.ValueObject;
using Runtime.Entity.Mounts;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Entity.Units
{
    public class MineUnit : BaseUnitMono
    {
        /// <summary>
        /// Units currently inside the trigger. OnTriggerEnter adds them, OnTriggerExit removes
        /// them, and OnUnitVoSet replaces the set. GetClosestObjectDistance skips entries that
        /// compare equal to null, which covers units destroyed while still inside.
        /// </summary>
        public HashSet<BaseUnitMono> _objectPresentInField;
        [SerializeField] private GameObject visualRoot;
        [SerializeField] private ParticleSystem explosionParticle;
        /// <summary>
        /// Set only inside Explode. LateUpdate checks it so that no new trigger test or coroutine
        /// starts after the blast.
        /// </summary>
        private bool _hasExploded;

        /// <summary>
        /// The mine fires when this is strictly greater than the nearest measured distance, so an
        /// equal distance does not trigger it.
        /// </summary>
        public float triggerExplosionRadius;
        /// <summary>
        /// Radius of the damage overlap in Explode. It is separate from the trigger distance.
        /// </summary>
        public float explosionRadius;
        /// <summary>
        /// Besides filtering the overlap, this is compared with exact single-layer masks to choose
        /// the damage rule. A mask with more than one layer matches neither, so it takes the lethal
        /// branch.
        /// </summary>
        public LayerMask damageLayer;

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            _objectPresentInField = new HashSet<BaseUnitMono>();
            _hasExploded = false;
            visualRoot.SetActive(true);
        }

        /// <summary>
        /// Returns 10000000 when nothing counts, which keeps the trigger test false for any
        /// ordinary radius. The unit's position is lowered by 0.6 before measuring. For example, a
        /// mine at (0,0,0) and a unit at (0,0.6,1) measure 1.
        /// </summary>
        private float GetClosestObjectDistance()
        {
            var closestDistance = 10000000f;
            foreach (var trackedUnit in _objectPresentInField)
            {
                if (trackedUnit == null) continue;
                
                bool isBaseMount = trackedUnit is BaseMount;
                // A mount counts only while its riderSoldier is also in the set.
                if (isBaseMount && !_objectPresentInField.Contains(((BaseMount) trackedUnit).riderSoldier))
                {
                    continue;
                }
                
                var distance = Vector3.Distance(transform.position, trackedUnit.transform.position - new Vector3(0, 0.6f,0));

                if (distance < closestDistance)
                    closestDistance = distance;
            }

            return closestDistance;
        }


        public void Explode()
        {
            // Repeated calls after the first do nothing until OnUnitVoSet clears the flag.
            if (_hasExploded) return;

            _hasExploded = true;
            transform.SetParent(null);

            Collider[] cols;
            Utils.OverlapSphere(transform.position, explosionRadius, damageLayer, out cols);
            foreach (Collider col in cols)
            {
                BaseUnitMono baseUnitMono;
                BaseMount mount;
                // Dead units are skipped. Colliders with no unit in their parents fall through to
                // the planet check.
                if (col.TryGetComponentFromParent(out baseUnitMono) && !baseUnitMono.IsDead())
                {
                    // A mask of exactly the enemy laser layer deals the fixed laser damage. A mask
                    // of exactly the enemy layer deals nothing. Any other mask is lethal.
                    if (damageLayer == (1 << LayerConstants.ENEMY_LASER_LAYER))
                    {
                        baseUnitMono.TakeDamage(WorldConstants.DEFAULT_TAKEN_LASER_DAMAGE);
                    }
                    else if (damageLayer != (1 << LayerConstants.ENEMY_LAYER))
                    {
                        // Before the lethal hit on a PlayerSoldier, absolute combat starts in two
                        // cases: only one mine is listed in WinLoseController, or this mine's
                        // current target is a mount ridden by that soldier. Either case also needs
                        // enemyDangerousMode to be 0. The soldier's own target is passed through
                        // an as-cast, so it arrives as null when it is not a BaseMount.
                        if ((WinLoseController.instance.mines.Count == 1 || (currentTargetCombatUnit != null &&
                                                                             currentTargetCombatUnit is BaseMount &&
                                                                             ((BaseMount)
                                                                                 currentTargetCombatUnit).riderSoldier ==
                                                                             baseUnitMono)) &&
                            baseUnitMono.GetType() == typeof(PlayerSoldier) &&
                            !baseUnitMono.IsDead() && LevelManager.instance.levelData.enemyDangerousMode == 0)
                        {
                            ShieldController.instance.StartAbsoluteCombat(
                                baseUnitMono.currentTargetCombatUnit as BaseMount);
                        }

                        baseUnitMono.TakeDamage(int.MaxValue);
                        // After the hit, a BaseMount found on the collider's own GameObject, not
                        // on its parents, is returned to the pool.
                        if (mount = col.GetComponent<BaseMount>())
                            mount.ReturnToTheMemoryPool();
                    }
                }
                else if (col.TryGetComponent<FirsePlanet>(out var planet))
                {
                    LevelManager.instance.FirePlanet(planet);
                }
            }
        }

        /// <summary>
        /// Waits for the end of the frame in which LateUpdate saw the trigger, so the hide,
        /// particle and haptic are issued before the damage.
        /// </summary>
        IEnumerator LateDamage()
        {
            yield return new WaitForEndOfFrame();
            Explode();
        }

        private void LateUpdate()
        {
            if (_hasExploded) return;
            var closestDistance = GetClosestObjectDistance();
            if (triggerExplosionRadius > closestDistance)
            {
                StartCoroutine(LateDamage());
                if (PlayerAgent.current.hapticEnabled)
                    HapticController.Instance.PlayPresetForDuration(HapticPatterns.PresetType.HeavyImpact);
                explosionParticle.Play();
                visualRoot.SetActive(false);
            }
        }

        /// <summary>
        /// A PlayerSoldier is tracked only when its unitType is Field. Every other unit is tracked
        /// regardless of type.
        /// </summary>
        protected override void OnTriggerEnter(Collider other)
        {
            BaseUnitMono unit;
            if (other.TryGetComponentFromParent(out unit))
            {
                if (unit is PlayerSoldier)
                {
                    if (unit.unitType == (int)UnitType.Field)
                    {
                        if (!_objectPresentInField.Contains(unit))
                            _objectPresentInField.Add(unit);
                    }
                }
                else
                {
                    if (!_objectPresentInField.Contains(unit))
                        _objectPresentInField.Add(unit);
                }
            }
        }

        /// <summary>
        /// Removes the unit on exit so that it no longer counts toward the trigger distance.
        /// </summary>
        protected override void OnTriggerExit(Collider other)
        {
            BaseUnitMono unit;
            if (other.TryGetComponentFromParent(out unit))
            {
                if (_objectPresentInField.Contains(unit))
                    _objectPresentInField.Remove(unit);
            }
        }
    }
}
