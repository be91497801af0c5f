/*
 * Shows a bound CurrencyVo as a single box object that is active while any currency is held. Each
 * add remembers its source and requests a visual. The visual flies from that source to the box and
 * is handed back through RemoveCurrencyVis when it lands, so no pile is kept here. Spends,
 * initialisation and initial generation only refresh the box's visibility.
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

namespace Runtime.Entity.CurrencyStacker
{
    public class StorageBoxCurrencyStacker : BaseCurrencyStacker
    {
        [SerializeField] private Transform visual;
        [SerializeField] private Transform nextCurrencySource;
        /// <summary>
        /// Returns the same source object for every currency type.
        /// </summary>
        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return nextCurrencySource.gameObject; }

        private CurrencyVo _currencyVo;
        private TransformVo _lastAddedCurrencySource;
        public override CurrencyVo currencyVo => _currencyVo;

        public override void BindCurrencyVo(CurrencyVo currencyVo)
        {
            // Detaches from the previous vo first, so its events stop updating this box.
            if (_currencyVo != null)
            {
                _currencyVo.OnCurrencyAdd -= OnCurrencyAdd;
                _currencyVo.OnCurrencySpend -= OnCurrencySpend;
            }

            _currencyVo = currencyVo;
            currencyVo.baseCurrencyStackerRef = this;
            currencyVo.OnCurrencyAdd += OnCurrencyAdd;
            currencyVo.OnCurrencySpend += OnCurrencySpend;
            UpdateVisualRepresentation();
        }

        /// <summary>
        /// The visual flies into the box and goes back to its pool on arrival.
        /// </summary>
        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency)
        {
            var visualTransform = stackableCurrency.transform;
            // The visual is never parented here. Its removal is requested from the tween's
            // OnComplete after the 0.3 s flight.
            if (_lastAddedCurrencySource.isValid) visualTransform.position = _lastAddedCurrencySource.position;
            visualTransform.DOMove(visual.position, 0.3f).OnComplete(() => RemoveCurrencyVis.Invoke(this, stackableCurrency.gameObject));
        }

        public override void InitStacker() => UpdateVisualRepresentation();

        /// <summary>
        /// Only forgets the last source, because this stacker keeps no child visuals to remove.
        /// </summary>
        public override void ResetStacker() => _lastAddedCurrencySource = TransformVo.Empty;

        /// <summary>
        /// The parameters must stay in the order of the event that calls it.
        /// </summary>
        private void OnCurrencySpend(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource) => UpdateVisualRepresentation();

        private void OnCurrencyAdd(CurrencyVo currencyVo, CurrencyType currencyType, TransformVo source, CurrencySource currencySource)
        {
            _lastAddedCurrencySource = source;
            RequestNewCurrencyVis.Invoke(this, currencyType);
            // Visibility changes at once, before the flying visual arrives.
            UpdateVisualRepresentation();
        }

        public override void GenerateInitial() => UpdateVisualRepresentation();

        /// <summary>
        /// The box shows while it holds any currency.
        /// </summary>
        private void UpdateVisualRepresentation()
        {
            var total = 0;
            // Sums every type, so 0 grey and 2 yellow gives 2 and the box shows.
            foreach (var currency in _currencyVo.currencies) total += currency.amount;
            visual.gameObject.SetActive(total > 0);
        }
    }
}
