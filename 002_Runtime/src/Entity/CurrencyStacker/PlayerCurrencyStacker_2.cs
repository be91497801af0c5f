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
    public class PlayerCurrencyStacker_2 : BaseCurrencyStacker
    {
        private CurrencyVo _currencyVo;
        private TransformVo _lastAddedCurrencySource;
        /// <summary>
        /// Resolving the property ID once in a static field avoids hashing the name on every
        /// material update.
        /// </summary>
        private static readonly int Collected = Shader.PropertyToID("_Collected");

        /// <summary>
        /// Private but serialized, so these renderers are assigned in the Inspector rather than
        /// found at runtime.
        /// </summary>
        [SerializeField] private MeshRenderer currencyGrey;
        [SerializeField] private MeshRenderer currencyYellow;
        
        public override CurrencyVo currencyVo { get; }

        public override void BindCurrencyVo(CurrencyVo currency) { }

        private void OnCurrencySpend(CurrencyVo vo, CurrencyType currencyType, CurrencySource currencySource) { }

        public override GameObject GetNextCurrencySource(CurrencyType currencyType) { return default; }

        private void OnCurrencyAdd(CurrencyVo vo, CurrencyType currencyType, TransformVo source, CurrencySource arg3) { }

        public override void OnCurrencyVisualReceived(StackableCurrency stackableCurrency) { }

        /// <summary>
        /// Returns a point in this object's local space, not world space.
        /// </summary>
        private Vector3 GetLocalNextPoint(CurrencyType currencyType) { return default; }

        /// <summary>
        /// Serialized reference to the spot the next visual comes from, set in the Inspector.
        /// </summary>
        [SerializeField] private GameObject nextCurrencySource;

        public override void InitStacker() { }

        public override void ResetStacker() { }

        public override void GenerateInitial() { }

        private void UpdateVisualRepresentation() { }
    }
}
