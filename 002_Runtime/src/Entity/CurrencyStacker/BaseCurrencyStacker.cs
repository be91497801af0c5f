/*
 * Defines the contract shared by the currency stackers. A stacker binds to a CurrencyVo, raises
 * RequestNewCurrencyVis when it needs a visual and RemoveCurrencyVis when a visual should go. It
 * accepts a delivered visual through OnCurrencyVisualReceived.
 */
using DG.Tweening;
using Runtime.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker.CurrencyAligner;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Manager;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Entity.CurrencyStacker
{
    public abstract class BaseCurrencyStacker : MonoBehaviour
    {
        public UnityEvent<BaseCurrencyStacker, CurrencyType> RequestNewCurrencyVis = new UnityEvent<BaseCurrencyStacker, CurrencyType>();
        public UnityEvent<BaseCurrencyStacker, GameObject> RemoveCurrencyVis = new UnityEvent<BaseCurrencyStacker, GameObject>();
        public abstract GameObject GetNextCurrencySource(CurrencyType currencyType);

        public abstract CurrencyVo currencyVo { get; }

        public abstract void BindCurrencyVo(CurrencyVo currencyVo);
        public abstract void OnCurrencyVisualReceived(StackableCurrency stackableCurrency);
        public abstract void InitStacker();
        public abstract void ResetStacker();
        public abstract void GenerateInitial();

        public void ClearOldRequestCallbacks()
        {
            // Only listeners added from code are removed; ones set in the Inspector stay.
            RequestNewCurrencyVis.RemoveAllListeners();
            RemoveCurrencyVis.RemoveAllListeners();
        }

        /// <summary>
        /// These are empty virtuals so subclasses can override Unity's enable and disable messages.
        /// </summary>
        public virtual void OnDisable() { }

        public virtual void OnEnable() { }
    }
}
