using DG.Tweening;
using Runtime.Controller;
using Runtime.Data.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker.CurrencyAligner;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Handlers;
using Runtime.Helper;
using Runtime.Manager;
using Runtime.Stacking.CurrencyAligner;
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker
{
    public class StorageBoxCurrencyStacker : BaseCurrencyStacker
    {
        /// <summary>
        /// Both transforms are serialized private fields, wired in the Inspector.
        /// </summary>
        [SerializeField] private Transform visual;
        [SerializeField] private Transform nextCurrencySource;
        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return default; }

        private CurrencyVo _currencyVo;
        private TransformVo _lastAddedCurrencySource;
        public override CurrencyVo currencyVo { get; }

        /// <summary>
        /// The parameter shares the property's name, so inside this method the bare name means the
        /// argument, not the property.
        /// </summary>
        public override void BindCurrencyVo(CurrencyVo currencyVo) { }

        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency) { }

        public override void InitStacker() { }

        public override void ResetStacker() { }

        /// <summary>
        /// Parameters are only named argN; the order must still match the event that calls it.
        /// </summary>
        private void OnCurrencySpend(CurrencyVo arg0, CurrencyType arg1, CurrencySource currencySource) { }

        private void OnCurrencyAdd(CurrencyVo currencyVo, CurrencyType currencyType, TransformVo source, CurrencySource arg3) { }

        public override void GenerateInitial() { }

        private void UpdateVisualRepresentation() { }
    }
}
