using DG.Tweening;
using Runtime.Data.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker.CurrencyAligner;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Handlers;
using Runtime.Helper;
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker
{
    public class PlayerCurrencyStacker : BaseCurrencyStacker
    {
        private CurrencyVo _currencyVo;
        /// <summary>
        /// Public, so Unity serializes it and it can be set in the Inspector.
        /// </summary>
        public BaseCurrencyAligner baseCurrencyAligner;
        /// <summary>
        /// Kept between calls so the last source of added currency is still known after the add
        /// handler returns.
        /// </summary>
        private TransformVo _lastAddedCurrencySource;
        public override CurrencyVo currencyVo { get; }

        public override void BindCurrencyVo(CurrencyVo currency) { }

        /// <summary>
        /// Parameter list must match whatever balance event it is subscribed to, or the handler
        /// cannot be attached.
        /// </summary>
        private void OnCurrencySpend(CurrencyVo vo, CurrencyType currencyType, CurrencySource currencySource) { }

        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return default; }

        private void OnCurrencyAdd(CurrencyVo vo, CurrencyType currencyType, TransformVo source, CurrencySource arg3) { }

        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency) { }

        public override void InitStacker() { }

        public override void ResetStacker() { }

        public override void GenerateInitial() { }
    }
}
