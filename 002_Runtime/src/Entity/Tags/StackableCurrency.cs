/*
 * A pooled, interactable currency pickup. On enable it can switch its material to the one for its
 * currency type. On disable it notifies Disabled listeners and kills tweens on its transform.
 * Collision is switched by moving the object between two layers. Taking it from the pool sends a
 * UI event that turns off the Collect tutorial.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Function;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Manager;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Entity.Tags
{
    public class StackableCurrency : MonoBehaviour, IInteractable, IPoolable
    {
        public UnityAction<StackableCurrency> Disabled;
        public float itemToValueRatio;
        public CurrencyType currencyType;
        public MeshRenderer meshRenderer;

        public bool changeVisualOnStart;
        /// <summary>
        /// Set while the currency may still be moved, e.g. lying on the ground.
        /// </summary>
        public bool MovableCurrency;


        public BoxCollider boxCollider;

        public bool disableInteraction { get; set; }
        public InteractableType interactableType => InteractableType.DOG_TAG;
        public float height { get; }

        public string PoolKey { get; set; }

        private void OnEnable()
        {
            if (changeVisualOnStart)
            {
                UpdateVisuals();
            }
        }

        private void OnDisable()
        {
            // When no ManagerProvider instance exists, neither the Disabled callback nor the tween
            // kill runs.
            var managerProvider = ManagerProvider.Instance;
            if (managerProvider == null)
            {
                return;
            }

            Disabled?.Invoke(this);
            // This kills only tweens whose target is this transform.
            DOTween.Kill(transform);
        }

        public void UpdateVisuals()
        {
            // The material is looked up by the currency type's enum name, and assigning
            // sharedMaterial swaps the renderer's shared reference without creating a per-object
            // copy.
            meshRenderer.sharedMaterial = Manager.GameEntityManager.Get()
                .cdGameEntities.GetMaterial(GameEntityType.StackableCurrency, currencyType.ToString());
        }

        public void DisableCollision()
        {
            // Whether either layer collides depends on the project's physics layer settings, not
            // on this class.
            gameObject.layer = 21;
        }

        public void EnableCollision()
        {
            gameObject.layer = 22;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void OnGetFromPool()
        {
            EventManager.TriggerUIEvent(EventKeys.UITutorialKeys.DisableTutorial, new System.Collections.Generic.Dictionary<string, object>{ {EventKeys.UITutorialKeys.TutorialName , TutorialType.Collect} });
        }

        public void OnReturnFromPool()
        {
        }
    }
}
