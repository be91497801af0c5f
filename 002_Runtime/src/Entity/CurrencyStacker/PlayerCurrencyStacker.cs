/*
 * Keeps a pile of currency visuals under this transform in step with a bound CurrencyVo. An add
 * remembers where the currency came from and raises a visual request, and the delivered visual is
 * moved from that point onto the next slot for its type. A spend asks for the newest child of that
 * type to be removed. Both paths push per-type counts into two materials and flag a change, which
 * Update turns into a scale-up once the vo is full.
 */
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker.CurrencyAligner;
using Runtime.Entity.Tags;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker
{
    public class PlayerCurrencyStacker : BaseCurrencyStacker
    {
        private static readonly int Collected = Shader.PropertyToID("_Collected");
        private static readonly int Color0 = Shader.PropertyToID("_Color0");

        [SerializeField] private MeshRenderer currencyGrey;
        [SerializeField] private MeshRenderer currencyYellow;

        private CurrencyVo _currencyVo;
        public BaseCurrencyAligner baseCurrencyAligner;
        private TransformVo _lastAddedCurrencySource;
        /// <summary>
        /// _hasChanged and _lastChangeTime together debounce the full-capacity check in Update.
        /// </summary>
        private float _lastChangeTime;
        private bool _hasChanged;
        /// <summary>
        /// Holds the fullness that the current scale reflects, so DOScale runs only when fullness
        /// flips.
        /// </summary>
        private bool _isCapacityFullAnimPlaying;
        public override CurrencyVo currencyVo => _currencyVo;

        [SerializeField] private GameObject nextCurrencySource;

        public override void BindCurrencyVo(CurrencyVo currency)
        {
            // Unsubscribes from the previous vo first, so its events no longer reach this stacker.
            if (_currencyVo != null)
            {
                _currencyVo.OnCurrencyAdd -= OnCurrencyAdd;
                _currencyVo.OnCurrencySpend -= OnCurrencySpend;
            }

            _currencyVo = currency;
            _currencyVo.baseCurrencyStackerRef = this;
            _currencyVo.OnCurrencyAdd += OnCurrencyAdd;
            _currencyVo.OnCurrencySpend += OnCurrencySpend;
            UpdateVisualRepresentation();
        }

        private void OnCurrencySpend(CurrencyVo vo, CurrencyType currencyType, CurrencySource currencySource)
        {
            // Scans from the end, so the last match in hierarchy order is removed. For visuals
            // parented here, that is the newest one. At most one visual goes per spend, and none
            // if no child has the type.
            var visuals = GetComponentsInChildren<StackableCurrency>();
            for (var i = visuals.Length - 1; i >= 0; i--)
            {
                if (visuals[i].currencyType != currencyType) continue;
                RemoveCurrencyVis.Invoke(this, visuals[i].gameObject);
                break;
            }

            // Flags the change so that Update re-checks fullness 0.1 s after the last spend or
            // arrival.
            _hasChanged = true;
            _lastChangeTime = Time.time;
            UpdateVisualRepresentation();
        }

        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return nextCurrencySource; }

        private void OnCurrencyAdd(CurrencyVo vo, CurrencyType currencyType, TransformVo source, CurrencySource currencySource)
        {
            _lastAddedCurrencySource = source;
            // Only requests a visual here; its placement waits for OnCurrencyVisualReceived.
            RequestNewCurrencyVis.Invoke(this, currencyType);
        }

        private void CheckForFull()
        {
            var isFull = _currencyVo != null && _currencyVo.IsCapacityFull();
            // Returns when fullness already matches the applied scale, for example full and
            // already at 1.1.
            if (isFull == _isCapacityFullAnimPlaying) return;
            _isCapacityFullAnimPlaying = isFull;
            transform.DOScale(Vector3.one * (isFull ? 1.1f : 1f), 0.1f);
        }

        private void Update()
        {
            // With changes at 1.00 s and 1.05 s, the check runs on the first frame at or after
            // 1.15 s.
            if (!_hasChanged || Time.time - _lastChangeTime < 0.1f) return;
            _hasChanged = false;
            CheckForFull();
        }

        private Vector3 GetLocalNextPoint(CurrencyType currencyType)
        {
            var index = 0;
            // The count of matching children already here gives the slot index. The incoming
            // visual is not yet parented, so the first one gets index 0.
            foreach (var visual in GetComponentsInChildren<StackableCurrency>())
                if (visual.currencyType == currencyType) index++;
            // Without an aligner, slots rise 0.1 units each, so index 3 lands at local y 0.3.
            return baseCurrencyAligner ? baseCurrencyAligner.GetLocalPoint(currencyType, index) : Vector3.up * (index * 0.1f);
        }

        /// <summary>
        /// The visual comes from where the currency was added and settles on the pile.
        /// </summary>
        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency)
        {
            var visualTransform = stackableCurrency.transform;
            // The flight starts from the last add's position when that is valid; otherwise the
            // visual moves from where it already is.
            if (_lastAddedCurrencySource.isValid) visualTransform.position = _lastAddedCurrencySource.position;
            var localPoint = GetLocalNextPoint(stackableCurrency.currencyType);
            // Keeps the world position, so the tween runs from there to the local slot.
            visualTransform.SetParent(transform, true);
            visualTransform.DOLocalMove(localPoint, 0.3f);
            _hasChanged = true;
            _lastChangeTime = Time.time;
            UpdateVisualRepresentation();
        }

        public override void InitStacker()
        {
            // Resetting first hands back the existing visuals, so generating does not stack new
            // ones on top of them.
            ResetStacker();
            GenerateInitial();
        }

        public override void ResetStacker()
        {
            foreach (var visual in GetComponentsInChildren<StackableCurrency>())
                RemoveCurrencyVis.Invoke(this, visual.gameObject);
            _isCapacityFullAnimPlaying = false;
        }

        private void UpdateVisualRepresentation()
        {
            // Writes each type's held amount into its material's _Collected float;
            // Renderer.material gives this renderer its own instance. This needs a bound vo.
            if (currencyGrey) currencyGrey.material.SetFloat(Collected, _currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));
            if (currencyYellow) currencyYellow.material.SetFloat(Collected, _currencyVo.GetCurrency(CurrencyType.DOG_TAG_YELLOW));
        }

        /// <summary>
        /// Requests one visual per unit already held.
        /// </summary>
        public override void GenerateInitial()
        {
            // Clears the source so the initial visuals are not flown in from the last add's
            // position.
            _lastAddedCurrencySource = TransformVo.Empty;
            // Raises one request per unit held, so 3 grey and 2 yellow raise five requests.
            foreach (var currency in _currencyVo.currencies)
                for (var i = 0; i < currency.amount; i++)
                    RequestNewCurrencyVis.Invoke(this, currency.currencyType);
        }
    }
}
