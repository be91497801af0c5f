/*
 * Base component for units. SetVo binds a UnitVo, copies its type, dead flag and faction into
 * fields, lets subclasses react through OnUnitVoSet, and then fires OnBaseEntityVoSet. Health
 * lives in the vo's stats object, so the health properties read through to it instead of holding a
 * copy. TakeDamage and Heal change those stats and raise the health callbacks. Pool return runs
 * the subclass hook and then hides the object.
 */
using MVC.Base.Runtime.Abstract.Function;
using Runtime.Data.ValueObject;
using UnityEngine;

namespace Runtime.Entity.Units
{
    /// <summary>
    /// Base of every unit: holds its UnitVo and takes health from the vo's unit stats.
    /// </summary>
    public class BaseUnitMono : BaseEntityMono, IPoolable
    {
        /// <summary>
        /// Null until SetVo runs; the health properties and TakeDamage dereference it, so they need
        /// SetVo to have been called first.
        /// </summary>
        protected UnitVo _unitVo;
        public int unitType;
        public bool isDead;
        public bool IsFromHostStack;
        public Transform cameraFollowPoint;
        public BaseUnitMono currentTargetCombatUnit;

        public UnitVo unitVo => _unitVo;
        public override BaseGameEntityVo baseGameEntityVo => _unitVo;
        public string PoolKey { get; set; }
        protected Transform _cachedTransform => transform;
        public bool isAlive => !isDead;
        public int currentHealthPoints => _unitVo.unitStatsVo.currentHealth;
        public int maxHealthPoint => _unitVo.unitStatsVo.maxHealth;

        public override void SetVo(BaseGameEntityVo baseGameEntityVo)
        {
            // The cast throws InvalidCastException when another BaseGameEntityVo subtype is
            // passed.
            _unitVo = (UnitVo)baseGameEntityVo;
            // Links the vo back to this object.
            _unitVo.gameObjectRef = gameObject;
            unitType = (int)_unitVo.unitType;
            isDead = _unitVo.unitStatsVo.isDead;
            // Only the Enemy faction sets this true; every other faction sets it false.
            IsFromHostStack = _unitVo.faction == Runtime.Enums.Faction.Enemy;
            OnUnitVoSet(baseGameEntityVo);
            OnBaseEntityVoSet?.Invoke();
        }

        public override void TakeDamage(int amount)
        {
            // Dead or god-mode units ignore damage entirely, so no callbacks fire for them.
            if (isDead || _unitVo.unitStatsVo.isGod) return;
            _unitVo.unitStatsVo.ApplyDamage(amount);
            OnDamageTaken(amount);
            OnTakeDamage?.Invoke(this);
            OnHealthChange?.Invoke(this);
            // The death steps run only on the hit that turns the stats dead, since every later hit
            // stops at the isDead check above.
            if (!_unitVo.unitStatsVo.isDead) return;
            isDead = true;
            OnUnitDied();
            OnDead?.Invoke(this);
        }

        public override void Heal(int amount)
        {
            // Unlike TakeDamage there is no dead or god check, and the isDead field is left as it
            // was.
            _unitVo.unitStatsVo.Heal(amount);
            OnHealthChange?.Invoke(this);
        }

        public bool IsDead() => isDead;
        public int GetHealth() => currentHealthPoints;
        public int GetMaxHealth() => maxHealthPoint;

        /// <summary>
        /// True while this unit stands inside the given trigger's bounds.
        /// </summary>
        public bool HasEntered(Collider trigger, BaseUnitMono by) => trigger.bounds.Intersects(new Bounds(transform.position, Vector3.zero));

        /// <summary>
        /// Disables this component only; the GameObject stays active.
        /// </summary>
        public void Deactivate() => enabled = false;

        public void ReturnToTheMemoryPool()
        {
            // The subclass hook runs while the object is still active, before it is hidden.
            OnReturnFromPool();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Empty hooks for subclasses; the base does nothing when taken from or returned to the
        /// pool.
        /// </summary>
        public virtual void OnGetFromPool()
        {
        }

        public virtual void OnReturnFromPool()
        {
        }
    }
}
