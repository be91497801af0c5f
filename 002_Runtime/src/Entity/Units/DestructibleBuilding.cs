/*
 * Runs a destructible building that breaks apart in stages as its health drops. Each phase is a
 * hidden root object holding rigidbody pieces and particle systems, plus the recorded poses of
 * those pieces. TakeDamage works out how many phases the current health has reached and releases
 * their pieces into physics. OnEnable puts every piece back under its root in its recorded pose.
 * When the building dies, a box cast from destructionBoxCollider deals heavy damage to nearby
 * living buildings, and an overlap of the same box pushes unit rigidbodies away with an explosion
 * force.
 */
namespace Runtime.Entity.Units
{
    using System.Collections.Generic;
    using Controls;
    using DG.Tweening;
    using Data.ValueObject;
    using Data.ValueObject.Wrapper;
    using UnityEngine;
    using Extensions;
    using Utility;

    public class DestructibleBuilding : BaseUnitMono
    {
        /// <summary>
        /// One stage of destruction. phaseRigidbodiesOrjLocation is index-aligned with
        /// phaseRigidbodies: entry j holds the recorded pose of body j.
        /// </summary>
        [System.Serializable]
        private struct DestructionPhase
        {
            public Transform phaseRoot;
            public Rigidbody[] phaseRigidbodies;
            public ParticleSystem[] phaseParticleSystems;
            public TransformVo[] phaseRigidbodiesOrjLocation;
        }
        [SerializeField] private DestructionPhase[] phases;
        [SerializeField] private MeshRenderer[] meshRenderers;
        [SerializeField][Header("set to matResistantToDamage & Add: EntityRegisterer,DynamicNavMeshObstacle ")]
        private BoxCollider destructionBoxCollider;
        public LayerMask destructionCastLayer;
        /// <summary>
        /// Recomputed from zero on every TakeDamage call, so it always reflects the current health
        /// rather than a running total.
        /// </summary>
        private int _reachedPhaseCount;
        /// <summary>
        /// Percentage of phases reached, e.g. _reachedPhaseCount 2 of 4 phases gives (2/4)*100 = 50;
        /// the float cast keeps it from truncating to 0.
        /// </summary>
        public int reachedPhasePercentage => (int)((float)_reachedPhaseCount / phases.Length * 100);
        [SerializeField] private Material defaultMaterial;
        [SerializeField] private Material hitMaterial;
        /// <summary>
        /// Non-null only while a hit flash is waiting to restore the default material.
        /// </summary>
        private Tween _hitMatTween;
        /// <summary>
        /// Filled by OnUnitDied with only the populated entries of the box-cast buffer.
        /// </summary>
        private List<RaycastHit> _allRaycastHits = new List<RaycastHit>();
        private void DamageNearbyBuildings(int damage)
        {
            // Reads the hits kept from the box cast in OnUnitDied.
            for (var i = 0; i < _allRaycastHits.Count; i++)
            {
                var raycastHit = _allRaycastHits[i];
                var destructibleBuilding = raycastHit.collider.GetComponent<DestructibleBuilding>();
                // Skips colliders without this component, the building itself, and buildings that
                // are already dead, so each living neighbour is damaged once per hit in the list.
                if (!destructibleBuilding || destructibleBuilding == this || !destructibleBuilding.isAlive)
                {
                    continue;
                }
                destructibleBuilding.TakeDamage(damage);
            }
        }
        private void AutoFindMeshes()
        {
            meshRenderers = transform.GetComponentsInChildren<MeshRenderer>(true);
        }
        private void Awake()
        {
            AutoFindMeshes();
        }
        private void OnEnable()
        {
            ResetAllPhases();
        }
        /// <summary>
        /// Health thresholds are maxHealthPoint / phases.Length * (i + 1). With 100 max health and
        /// 4 phases, they are 25, 50, 75 and 100. At 60 health, i=0 and i=1 are skipped (60 &gt;
        /// 25, 60 &gt; 50), while i=2 and i=3 count. That gives _reachedPhaseCount 2 and activates
        /// phases 2 and 3, so the later phases go first.
        /// </summary>
        public override void TakeDamage(int amount)
        {
            if (!isAlive)
            {
                return;
            }
            base.TakeDamage(amount);
            SetHitMaterial();
            _reachedPhaseCount = 0;
            for (var i = 0; i < phases.Length; i++)
            {
                if (currentHealthPoints > maxHealthPoint / phases.Length * (i + 1))
                {
                    continue;
                }
                _reachedPhaseCount++;
                // Passes a one-based number; ActivatePhaseInstant converts it back to the
                // zero-based phase index.
                ActivatePhaseInstant(i + 1);
            }
        }
        private void SetDefaultMaterial()
        {
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                var mr = meshRenderers[i];
                mr.material = defaultMaterial;
            }
        }
        private void SetHitMaterial()
        {
            // Without a hit material there is no flash at all.
            if (hitMaterial)
            {
                if (_hitMatTween != null)
                {
                    // A hit during a pending flash restarts the 0.15 s delay, which extends the
                    // flash instead of stacking another tween.
                    _hitMatTween.Restart();
                }
                else
                {
                    SetDefaultMaterial();
                    for (int i = 0; i < meshRenderers.Length; i++)
                    {
                        var mr = meshRenderers[i];
                        mr.material = hitMaterial;
                    }
                    // After 0.15 s, the default material is restored and the tween reference is
                    // cleared, so the next hit starts a fresh flash.
                    _hitMatTween = DOVirtual.DelayedCall(0.15f, () =>
                    {
                        SetDefaultMaterial();
                        _hitMatTween = null;
                    });
                }
            }
        }
        protected override void OnUnitDied()
        {
            base.OnUnitDied();
            Deactivate();
            // Without a destruction box, the building only dies and affects nothing around it.
            if (!destructionBoxCollider)
            {
                return;
            }
            // find all destructibles in my area
            var destructionCenter = destructionBoxCollider.bounds.center;
            var bounds = destructionBoxCollider.bounds;
            var destructionExtend = bounds.extents;
            var tr = transform;
            var rot = tr.rotation;
            var raycastHits = new RaycastHit[128];
            // The cast sweeps the box downward along the building's local down axis with unlimited
            // distance, filtered by destructionCastLayer. The 128-entry buffer caps how many hits
            // are collected, and size is the count actually written.
            var size = Physics.BoxCastNonAlloc(destructionCenter, destructionExtend, -tr.up, raycastHits, rot, float.MaxValue, destructionCastLayer);
            // GetRange(0, size) drops the unused tail of the buffer so DamageNearbyBuildings sees
            // only real hits.
            _allRaycastHits = new List<RaycastHit>(raycastHits).GetRange(0, size);
            // 999 damage is passed to each living neighbouring building.
            DamageNearbyBuildings(999);
            // explode all buildings
            var unitMask = LayerMasks.unitMask;
            var boxHits = Physics.OverlapBox(destructionCenter, destructionExtend, rot, unitMask);
            for (var i = 0; i < boxHits.Length; i++)
            {
                var boxHit = boxHits[i];
                // Only colliders with a rigidbody are pushed. Each one is made non-kinematic first
                // so the force takes effect. The force is 250 from the box centre, with the box's
                // x half-extent as the radius.
                if (boxHit.attachedRigidbody)
                {
                    boxHit.attachedRigidbody.isKinematic = false;
                    boxHit.attachedRigidbody.AddExplosionForce(250, destructionCenter, destructionExtend.x);
                }
            }
        }
        /// <summary>
        /// Pairs children in order: even indices become phase roots, and each next child is hidden.
        /// An odd count leaves the last child as a root of its own. Part poses
        /// are recorded here so ResetAllPhases can restore them.
        /// </summary>
        private void AutoGeneratePhases(List<Transform> transforms)
        {
            // With 5 entries there are (5 + 1) / 2 = 3 phase roots, at indices 0, 2 and 4.
            var childCount = transforms.Count;
            var phaseRootCount = (childCount + 1) / 2;
            var phaseRootIndex = 0;
            phases = new DestructionPhase[phaseRootCount];
            for (int i = 0; i < childCount; i++)
            {
                var t = transforms[i];
                if (i % 2 == 0)
                {
                    var phase = new DestructionPhase();
                    phase.phaseRoot = t;
                    phases[phaseRootIndex++] = phase;
                }
                // This check also runs for odd i, so every entry from index 1 onward ends up
                // inactive and only the first stays active.
                if (i + 1 < childCount)
                {
                    var phaseChild = transforms[i + 1];
                    phaseChild.gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < phaseRootCount; i++)
            {
                // Pieces and particles are gathered from the root's children, including inactive
                // ones, because the roots stay hidden until their phase is reached.
                var rbs = phases[i].phaseRigidbodies = phases[i].phaseRoot.GetComponentsInChildren<Rigidbody>(true);
                phases[i].phaseParticleSystems = phases[i].phaseRoot.GetComponentsInChildren<ParticleSystem>(true);
                var piecePoses = new TransformVo[rbs.Length];
                for (var j = 0; j < rbs.Length; j++)
                {
                    var rb = rbs[j];
                    piecePoses[j] = new TransformVo(rb.transform, false);
                }
                phases[i].phaseRigidbodiesOrjLocation = piecePoses;
            }
        }
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            base.OnUnitVoSet(baseGameEntityVo);
            // Phases are rebuilt from the recursive child list each time a unit VO is assigned.
            AutoGeneratePhases(_cachedTransform.GatherChildrenRecursively());
        }
        /// <summary>
        /// Undoes a destruction. Each root is hidden and re-parented under the building at its
        /// local origin. Each piece is made kinematic, re-parented to its root, and given back its
        /// recorded local scale, position and rotation.
        /// </summary>
        private void ResetAllPhases()
        {
            for (var i = 0; i < phases.Length; i++)
            {
                var phase = phases[i];
                var phaseRoot = phase.phaseRoot;
                phaseRoot.gameObject.SetActive(false);
                var tr = transform;
                phaseRoot.SetParent(tr);
                phaseRoot.localPosition = Vector3.zero;
                phaseRoot.localRotation = Quaternion.identity;
                var phaseRigidbodies = phase.phaseRigidbodies;
                for (var j = 0; j < phaseRigidbodies.Length; j++)
                {
                    var rb = phaseRigidbodies[j];
                    rb.isKinematic = true;
                    var t = rb.transform;
                    // Re-parenting is needed because releasing a phase sets each piece's parent to
                    // null.
                    t.parent = phaseRoot;
                    var piecePose = phase.phaseRigidbodiesOrjLocation[j];
                    t.localScale = piecePose.scale;
                    t.localPosition = piecePose.position;
                    t.localRotation = piecePose.rotation;
                }
                var phaseRigidbodiesParts = phase.phaseRigidbodies;
                for (var j = 0; j < phaseRigidbodiesParts.Length; j++)
                {
                    var rb = phaseRigidbodiesParts[j];
                    rb.isKinematic = true;
                }
            }
        }
        /// <summary>
        /// Takes a one-based index and releases the phase only if its first body is still
        /// kinematic, meaning it has not been released yet.
        /// </summary>
        private void ActivatePhase(int index)
        {
            var phase = phases[index - 1];
            if (phase.phaseRigidbodies[0].isKinematic)
            {
                ActivatePhaseRigidbodies(index - 1);
            }
        }
        /// <summary>
        /// Takes a zero-based index. The first time a phase is reached, ActivatePhaseRigidbodies
        /// shows it and plays its particles. Later calls only keep its bodies dynamic and detached.
        /// The kinematic check reads element 0, so each phase needs at least one rigidbody.
        /// </summary>
        private void PhaseInstant(int index)
        {
            var phase = phases[index];
            Debug.Log(index);
            if (phase.phaseRigidbodies[0].isKinematic)
            {
                ActivatePhaseRigidbodies(index);
            }
            for (int i = 0; i < phase.phaseRigidbodies.Length; i++)
            {
                var rb = phase.phaseRigidbodies[i];
                rb.isKinematic = false;
                rb.transform.parent = null;
            }
        }
        private void ActivatePhaseInstant(int index)
        {
            if (index - 1 >= 0)
            {
                PhaseInstant(index - 1);
            }
        }
        /// <summary>
        /// Shows the phase root, plays all its particle systems, and detaches each piece to world
        /// space as a dynamic body so it falls independently of the building.
        /// </summary>
        private void ActivatePhaseRigidbodies(int index)
        {
            var phase = phases[index];
            var phaseRootChild = phase.phaseRoot;
            phaseRootChild.gameObject.SetActive(true);
            var phaseParticleSystems = phase.phaseParticleSystems;
            for (int i = 0; i < phaseParticleSystems.Length; i++)
            {
                var ps = phaseParticleSystems[i];
                ps.Play();
            }
            var phaseRigidbodies = phase.phaseRigidbodies;
            for (int i = 0; i < phaseRigidbodies.Length; i++)
            {
                var rb = phaseRigidbodies[i];
                rb.isKinematic = false;
                rb.transform.parent = null;
            }
        }
    }
}
