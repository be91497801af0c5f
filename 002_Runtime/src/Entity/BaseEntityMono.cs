/*
 * Abstract base for game entity MonoBehaviours: a subclass supplies the BaseGameEntityVo through
 * SetVo and the baseGameEntityVo property, and implements damage and healing. The public
 * UnityAction fields serve as events for listeners. Within this class only the interactable pair
 * is raised, from Unity's trigger callbacks. Both transform-cache calls go straight to
 * baseGameEntityVo, so they need it to return a vo first.
 */
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Interaction;
using Runtime.Extensions;
using Runtime.Model;
using Runtime.Signals;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Entity
{
    public abstract class BaseEntityMono : MonoBehaviour
    {
        public UnityAction<ProjectileSpawnArgsVo> SpawnProjectile;
        public UnityAction<BaseEntityMono> OnDead;
        public UnityAction<BaseEntityMono> OnHealthChange;
        public UnityAction<BaseEntityMono> OnTakeDamage;
        public UnityAction<IInteractable> OnInteractableEnter;
        public UnityAction<IInteractable> OnInteractableExit;
        public UnityAction OnBaseEntityVoSet;
        public UnityAction OnBaseEntityVoUpdated;
        public abstract BaseGameEntityVo baseGameEntityVo { get; }
        public abstract void SetVo(BaseGameEntityVo baseGameEntityVo);
        public abstract void TakeDamage(int amount);
        public abstract void Heal(int amount);
        /// <summary>
        /// Get-only, with no initializer or constructor here, so it reads false unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool canInteract { get; }

        /// <summary>
        /// These four hooks are empty and nothing in this class calls them; a subclass decides when
        /// they run.
        /// </summary>
        protected virtual void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }

        public virtual void OnUnitVoUpdated()
        {
        }

        protected virtual void OnDamageTaken(int amount)
        {
        }

        protected virtual void OnUnitDied()
        {
        }

        /// <summary>
        /// Both transform-cache methods go through the value object, in local space.
        /// </summary>
        public void CacheTransformToVo()
        {
            baseGameEntityVo.CacheLocalTransformToVo();
        }

        public void ApplyCachedTransformFromVo()
        {
            baseGameEntityVo.ApplyCachedTransformFromVo();
        }

        /// <summary>
        /// The trigger hooks raise the interactable events for colliders that carry an
        /// IInteractable; a subclass may override them.
        /// </summary>
        protected virtual void OnTriggerEnter(Collider other)
        {
            // TryGetComponent looks only on the collider's own GameObject, not its parents, and
            // ?.Invoke makes the event a no-op when it has no subscribers.
            if (other.TryGetComponent(out IInteractable interactable)) OnInteractableEnter?.Invoke(interactable);
        }

        protected virtual void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out IInteractable interactable)) OnInteractableExit?.Invoke(interactable);
        }
    }
}
