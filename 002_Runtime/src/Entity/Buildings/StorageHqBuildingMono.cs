/*
 * A storage box that shows how many items it holds against the capacity for its level. OnUnitVoSet
 * takes the StorageHqBuildingVo and subscribes to its currency spend and add events. Every event,
 * and every vo update, rewrites the "used / max" text. When the building goes back to the pool it
 * unsubscribes from the events, so OnUnitVoSet must have run before OnReturnFromPool.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class StorageHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] public StorageHqBuildingVo storageHqBuildingVo;

        [SerializeField] private TextMeshPro inventoryCountText;
        
        public override HqBuildingVo hqBuildingVo
        {
            get => storageHqBuildingVo;
            protected set => storageHqBuildingVo = (StorageHqBuildingVo)value;
        }

        /// <summary>
        /// The number of items in the box, of every currency.
        /// </summary>
        public int currentUsage => storageHqBuildingVo.currencyVo.currencies.Sum(currency => currency.amount);

        public bool isCapacityFull
        {
            // maxCapacity is indexed by building level, so a level past its end throws. Example:
            // usage 8 with a capacity of 8 counts as full.
            get => currentUsage >= storageHqBuildingVo.maxCapacity[storageHqBuildingVo.buildingStatsVo.buildingLevel];
        }
        
        private void InitCallbacks()
        {
            storageHqBuildingVo.currencyVo.OnCurrencySpend += OnCurrencySpend;
            storageHqBuildingVo.currencyVo.OnCurrencyAdd += OnCurrencyAdd;
        }

        private void RemoveCallbacks()
        {
            // This unsubscribes from the vo that is current now, so it must be the same instance
            // InitCallbacks subscribed to.
            storageHqBuildingVo.currencyVo.OnCurrencySpend -= OnCurrencySpend;
            storageHqBuildingVo.currencyVo.OnCurrencyAdd -= OnCurrencyAdd;
        }

        private void UpdateText()
        {
            // Example: 8 items with a capacity of 10 at the current level shows "8 / 10".
            inventoryCountText.text =
                $"{currentUsage} / {storageHqBuildingVo.maxCapacity[storageHqBuildingVo.buildingStatsVo.buildingLevel]}";
        }

        private void OnCurrencySpend(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource)
        {
            UpdateText();
        }

        private void OnCurrencyAdd(CurrencyVo currencyVo, CurrencyType currencyType, TransformVo transformVo, CurrencySource currencySource)
        {
            UpdateText();
        }

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            // The vo is replaced before subscribing, so the handlers attach to the new vo.
            storageHqBuildingVo = (StorageHqBuildingVo)baseGameEntityVo;
            InitCallbacks();
        }

        public override void OnUnitVoUpdated()
        {
            UpdateText();
        }

        public override void OnReturnFromPool()
        {
            // The base hook runs first, then the currency events are unsubscribed.
            base.OnReturnFromPool();
            RemoveCallbacks();
        }
    }
}
