/*
 * Manages the pooled currency visuals. It hands new pieces to registered stackers on request,
 * takes pieces back when stackers drop them, and places single pieces on the ground where they
 * become collectable. Pieces on the ground are tracked in a set and leave it when they are
 * removed, when they raise Disabled, or when ClearAllGroundedTags finds them inactive. Pool
 * objects are looked up by the currency type's name. On disable the pool is disposed, grounded
 * pieces are hidden and unhooked, and every stacker is unsubscribed before both collections are
 * set to null.
 */
using System.Collections.Generic;
using DG.Tweening;
using Runtime.Entity.CurrencyStacker;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Helper;
using Runtime.Signals;
using Runtime.Utility;
using static Runtime.Signals.GameplaySignals;
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Views.Managers.StackerManager
{
    public partial class CurrencyVisualManagerView : MVCPoolView
    {
        /// <summary>
        /// Raised after a piece has been placed on the ground and set up for collection.
        /// </summary>
        public UnityAction<StackableCurrency> OnCurrencySpawnedToGround;
        /// <summary>
        /// Holds the stackers whose request and remove events this view listens to.
        /// </summary>
        private List<BaseCurrencyStacker> _currentStackers = new List<BaseCurrencyStacker>();
        /// <summary>
        /// Holds pieces spawned by SpawnCurrencyToGround that have not yet been removed or
        /// disabled. Its size drives both the scatter radius and the animation scale.
        /// </summary>
        private HashSet<StackableCurrency> _groundedCurrencies = new HashSet<StackableCurrency>();

        /// <summary>
        /// Resets the stackers, so calling Init again drops the stackers it tracked before; the
        /// grounded currencies are tracked from the start, so ones restored before Init stay.
        /// </summary>
        public void Init(List<BaseCurrencyStacker> baseCurrencyStackers)
        {
            _currentStackers = new List<BaseCurrencyStacker>();

            foreach (BaseCurrencyStacker baseCurrencyStacker in baseCurrencyStackers)
            {
                AddStacker(baseCurrencyStacker);
            }
        }

        public void AddStacker(BaseCurrencyStacker baseCurrencyStacker)
        {
            baseCurrencyStacker.RequestNewCurrencyVis.AddListener(OnRequestNewCurrencyVis);
            baseCurrencyStacker.RemoveCurrencyVis.AddListener(OnRemoveCurrencyVis);

            _currentStackers.Add(baseCurrencyStacker);
          
        }

        public void RemoveStacker(BaseCurrencyStacker baseCurrencyStacker)
        {
            baseCurrencyStacker.RequestNewCurrencyVis.RemoveListener(OnRequestNewCurrencyVis);
            baseCurrencyStacker.RemoveCurrencyVis.RemoveListener(OnRemoveCurrencyVis);

            _currentStackers.Remove(baseCurrencyStacker);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            ResetAll();
            RemoveSignals();

            _currentStackers = null;
            _groundedCurrencies = null;
        }

        public void RemoveSignals()
        {
            foreach (var currency in _groundedCurrencies)
            {
                currency.transform.DOKill();
                currency.transform.SetParent(null);
                currency.MovableCurrency = false;
                currency.Disabled -= OnCurrencyDisabled;
                currency.gameObject.SetActive(false);
                currency.transform.localScale = Vector3.one;
            }

            // Iterates a copy because RemoveStacker removes from _currentStackers, and changing a
            // list during its own foreach throws.
            foreach (var baseCurrencyStacker in new List<BaseCurrencyStacker>(_currentStackers))
            {
                RemoveStacker(baseCurrencyStacker);
            }
        }

        private void OnRemoveCurrencyVis(BaseCurrencyStacker baseCurrencyStacker, GameObject currencyObject)
        {
            RemoveCurrency(currencyObject);
        }

        private void OnRequestNewCurrencyVis(BaseCurrencyStacker baseCurrencyStacker, CurrencyType currencyType)
        {
            // The pool key is the enum name, so each currency type needs a pool entry with exactly
            // that name.
            var currency = _pool.Spawn(currencyType.ToString());
            baseCurrencyStacker.OnCurrencyVisualReceived(currency.GetComponent<StackableCurrency>());
        }

        private void OnCurrencyDisabled(StackableCurrency disabledCurrency)
        {
            // Back in the pool it is no longer on the ground, until it is spawned there again.
            _groundedCurrencies.Remove(disabledCurrency);
            // Unsubscribes before despawning, so this pooled object is handled again only after
            // SpawnCurrencyToGround subscribes it anew.
            disabledCurrency.Disabled -= OnCurrencyDisabled;
            _pool.Despawn(disabledCurrency.gameObject);
        }

        private void InitAll()
        {
            _pool.CreatePool();
        }

        private void ResetAll()
        {
            // Disposes every pool entry, then drops the root and the entries so the pool holds
            // nothing.
            foreach (PooledObjectData pod in _pool.Pods.Values) pod.Dispose();

            _pool.Root = null;
            _pool.Pods.Clear();
        }

        public void SpawnDeadUnitCurrency(DeadUnitCurrencySpawnArgs args)
        {
            // Spawns half of Amount, so 10 gives 5 pieces, each with its own poof effect at the
            // same point. These pieces are not added to the grounded set or hooked to Disabled.
            int currencyCount = Mathf.RoundToInt(args.Amount / 2);
            args.spawnPoint.y = 0.04f;
            for (int i = 0; i < currencyCount; i++)
            {
                var newCurrency = _pool.Spawn(args.currencyType.ToString());
                newCurrency.transform.position = args.spawnPoint;
                newCurrency.transform.localScale = Vector3.one;

                ShapePool shapePool = PoolRepository.Instance.GetPool(PoolArgs.Pool_Poofs);
                shapePool.transform.position = args.spawnPoint;
                shapePool.Spawn(args.spawnPoint, Quaternion.identity);
            }
        }

        public void SpawnCurrencyToGround(UnitCurrencySpawnArgs args)
        {
            // Only the spawn point and currency type of the incoming args are used, and exactly
            // one piece is spawned per call.
            var signalArgs = new UnitCurrencySpawnArgs() { spawnPoint = args.spawnPoint, currencyType = args.currencyType,Amount = 1 };
            var currency = _pool.Spawn(signalArgs.currencyType.ToString()).GetComponent<StackableCurrency>();

            var currencyCount = _groundedCurrencies.Count;
            // currencyCount / 100 is integer division, so the radius stays 0.1 up to 99 grounded
            // pieces, then becomes 1.1 from 100 and 2.1 from 200.
            currency.transform.position = Calculations.GetRandomPosOnCircle(signalArgs.spawnPoint.WithY(0.04f), 0.1f + (currencyCount / 100));
            currency.transform.localScale = Vector3.one;

            _groundedCurrencies.Add(currency);
            currency.Disabled += OnCurrencyDisabled;
            currency.MovableCurrency = true;
            // The tag and layer mark the piece as collectable; ClearAllGroundedTags later resets
            // both.
            currency.gameObject.tag = Tags.Tag_Collectable;
            currency.gameObject.layer = Layers.Layer_Interactables;
            OnCurrencySpawnedToGround?.Invoke(currency);
        }

        public void RemoveCurrency(StackableCurrency currency)
        {
            // Tweens are killed first so a running move or scale cannot act on the object once it
            // is back in the pool, and the object is unparented from any stack.
            currency.transform.DOKill();
            currency.transform.SetParent(null);
            currency.MovableCurrency = false;
            _groundedCurrencies.Remove(currency);
            currency.Disabled -= OnCurrencyDisabled;
            _pool.Despawn(currency.gameObject);
            // Scale is reset after despawning, so the next spawn from the pool starts at one.
            currency.transform.localScale = Vector3.one;
        }

        public void RemoveCurrency(GameObject go)
        {
            if (go.TryGetComponent(out StackableCurrency stackableCurrency))
            {
                stackableCurrency.transform.DOKill();
                stackableCurrency.transform.SetParent(null);
                stackableCurrency.MovableCurrency = false;
                _groundedCurrencies.Remove(stackableCurrency);
                stackableCurrency.Disabled -= OnCurrencyDisabled;
                _pool.Despawn(stackableCurrency.gameObject);
                stackableCurrency.transform.localScale = Vector3.one;
            }
            else _pool.Despawn(go);
        }

        public void ClearAllGroundedTags()
        {
            // Inactive pieces are collected here and removed after the loop, since removing from
            // the HashSet while iterating it throws.
            List<StackableCurrency> disabledCurrencies = new List<StackableCurrency>();
            foreach (StackableCurrency stackableCurrency in _groundedCurrencies)
            {
                if (!stackableCurrency.gameObject.activeInHierarchy)
                {
                    disabledCurrencies.Add(stackableCurrency);
                    continue;
                }
                
                // Active pieces stay tracked but lose the collectable tag and layer.
                stackableCurrency.gameObject.tag = Tags.Tag_Untagged;
                stackableCurrency.gameObject.layer = Layers.Default;
            }

            foreach (StackableCurrency stackableCurrency in disabledCurrencies) _groundedCurrencies.Remove(stackableCurrency);
        }

        public void DoCurrencyMoveAnimation(CurrencyMoveAnimationArgs args)
        {
            var sequence = DOTween.Sequence();
            var currencyCount = _groundedCurrencies.Count;
            float scaleMultiplier;

            // The scale multiplier grows with the grounded count: 40 gives 1, 120 gives 3 and 350
            // gives 5.
            switch (currencyCount)
            {
                case >= 300: scaleMultiplier = 5; break;
                case >= 200: scaleMultiplier = 4; break;
                case >= 100: scaleMultiplier = 3; break;
                case >= 50: scaleMultiplier = 2; break;
                default: scaleMultiplier = 1; break;
            }

            // Each piece is chained after the previous one and takes three durations: it lowers to
            // y 0.01 while scaling up, waits, then scales back to one and returns.
            foreach (var currency in _groundedCurrencies)
            {
                var pos = currency.transform.position.WithY(0.01f);
                var scale = args.Scale * scaleMultiplier;
                sequence.Append(currency.transform.DOMove(pos, args.duration));
                sequence.Join(currency.transform.DOScale(scale, args.duration));
                sequence.AppendInterval(args.duration);
                sequence.Append(currency.transform.DOScale(Vector3.one, args.duration));
                // The return target is the position read while building the sequence, before any
                // of its tweens run.
                sequence.Join(currency.transform.DOMove(currency.transform.position, args.duration));
            }

            sequence.Play();
            // Runs once the sequence finishes all its loops, so the pieces become uncollectable
            // only after the animation ends.
            sequence.OnComplete(() =>
            {
                ClearAllGroundedTags();
            });
            sequence.SetLoops(args.Loop);
        }
    }
}
