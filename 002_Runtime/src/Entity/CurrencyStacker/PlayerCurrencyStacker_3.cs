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
using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker
{
    public class PlayerCurrencyStacker_3 : BaseCurrencyStacker
    {
        /// <summary>
        /// IDs are resolved once, statically, so per-frame material updates do no string hashing.
        /// </summary>
        private static readonly int Collected = Shader.PropertyToID("_Collected");
        private static readonly int Color0 = Shader.PropertyToID("_Color0");

        [SerializeField] private MeshRenderer currencyGrey;
        [SerializeField] private MeshRenderer currencyYellow;

        private CurrencyVo _currencyVo;
        /// <summary>
        /// Public, so Unity serializes it for Inspector assignment.
        /// </summary>
        public BaseCurrencyAligner baseCurrencyAligner;
        private TransformVo _lastAddedCurrencySource;
        /// <summary>
        /// These fields carry state between frames, because Update runs once per frame while the
        /// component is enabled.
        /// </summary>
        private float _lastChangeTime;
        private bool _hasChanged;
        /// <summary>
        /// Flag kept across frames so a running capacity-full animation is tracked between calls.
        /// </summary>
        private bool _isCapacityFullAnimPlaying;
        public override CurrencyVo currencyVo { get; }

        public override void BindCurrencyVo(CurrencyVo currency) { }

        private void OnCurrencySpend(CurrencyVo vo, CurrencyType currencyType, CurrencySource currencySource) { }

        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return default; }

        private void OnCurrencyAdd(CurrencyVo vo, CurrencyType currencyType, TransformVo source, CurrencySource arg3) { }

        private void CheckForFull() { }

        private void Update() { }

        private Vector3 GetLocalNextPoint(CurrencyType currencyType) { return default; }

        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency) { }

        public override void InitStacker() { }

        public override void ResetStacker() { }

        private void UpdateVisualRepresentation() { }

        public override void GenerateInitial() { }
    }
}
