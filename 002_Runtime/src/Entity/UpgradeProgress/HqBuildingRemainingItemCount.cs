/*
 * Shows per-currency counts for an HQ building's next level on TextMeshPro labels, one label per
 * mapped currency type. Enabling subscribes to the building's update event and to four static
 * CurrencyManager events (add, use, clan add and clan use). Any of them recomputes every mapped
 * label from the building's value object. Init and OnVoSet call each other once to subscribe and
 * then refresh. Disabling removes all five subscriptions.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Manager.Statistic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.UpgradeProgress
{
    public class HqBuildingRemainingItemCount : MonoBehaviour
    {
        /// <summary>
        /// Data serialized under the field name "entity" still loads into this field.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("entity")]
        private BaseHqBuildingMono baseHqBuildingMono;
        [SerializeField]
        private CurrencyToTextMap[] currencyToTextMap;
        private bool _hasInited;
        private bool _hasCallbackRegistered;

        /// <summary>
        /// One inspector row pairing a currency type with the label that shows its count.
        /// </summary>
        [System.Serializable]
        private struct CurrencyToTextMap
        {
            public CurrencyType currencyType;
            public TextMeshPro textMeshPro;
        }

        /// <summary>
        /// Linear scan that returns the label of the first matching row, so a duplicated currency
        /// uses its earliest row; returns null when no row matches.
        /// </summary>
        private TextMeshPro GetCurrencyText(CurrencyType currencyType)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var item in currencyToTextMap)
                if (item.currencyType == currencyType)
                    return item.textMeshPro;

            return null;
        }

        private void AutoFind()
        {
            if (baseHqBuildingMono == null)
                baseHqBuildingMono = GetComponentInParent<BaseHqBuildingMono>();
        }

        private void OnEnable()
        {
            Init();
        }
        
        private void OnDisable()
        {
            Remove();
        }

        /// <summary>
        /// The flag is set before OnVoSet is called, so OnVoSet's closing Init call takes the else
        /// branch and refreshes the labels, ending the mutual calls after one round.
        /// </summary>
        private void Init()
        {
            if(_hasInited == false)
            {
                _hasInited = true;
                OnVoSet();
            }
            else
                HandleUpdate();
        }
        
        /// <summary>
        /// Static events keep their delegates, so each handler added in OnVoSet is removed here to
        /// stop calls into a disabled component.
        /// </summary>
        private void Remove()
        {
            CurrencyManager.OnCurrencyAdd -= OnCurrencyAdd;
            CurrencyManager.OnCurrencyUse -= OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyAdd -= OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyUse -= OnCurrencyAdd;
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            _hasCallbackRegistered = false;
            // The next enable subscribes again.
            _hasInited = false;
        }

        /// <summary>
        /// A single handler serves all four currency events; its arguments are ignored and every
        /// label is rebuilt from the building's data.
        /// </summary>
        private void OnCurrencyAdd(CurrencyVo currencyVo, CurrencyType currencyType,
            TransformVo transformVo, CurrencySource currencySource)
        {
            HandleUpdate();
        }
        
        private void HandleUpdate()
        {
            var currencyItemVos = baseHqBuildingMono.hqBuildingVo.NextLevelRemainingCurrency();
            UpdateTexts(currencyItemVos);
        }
        
        /// <summary>
        /// Entries without a mapped label are skipped, and labels for currencies absent from the
        /// list keep their old text. Example: a price of 500 and an entry amount of 120 writes
        /// "500/120".
        /// </summary>
        private void UpdateTexts(List<CurrencyItemVo> currencyItemVos)
        {
            foreach (var itemVo in currencyItemVos)
            {
                var text = GetCurrencyText(itemVo.currencyType);
                if (text == null)
                    continue;
                // List.Find takes the first next-level price whose currency type matches this
                // entry.
                var maxCount = baseHqBuildingMono.hqBuildingVo.buildingStatsVo.GetNextLevelPrices().Find(price => price.currencyType == itemVo.currencyType).amount;
                var playerCount = itemVo.amount;
                text.text = maxCount + "/" + playerCount;
            }
        }
        
        private void OnBaseEntityVoUpdated()
        {
            OnVoSet();
        }
        
        /// <summary>
        /// Each subscription is removed before it is added, so repeated update events never stack
        /// duplicate handlers on the building or on the static currency events.
        /// </summary>
        private void OnVoSet()
        {
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            baseHqBuildingMono.OnBaseEntityVoUpdated += OnBaseEntityVoUpdated;
            CurrencyManager.OnCurrencyAdd -= OnCurrencyAdd;
            CurrencyManager.OnCurrencyUse -= OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyAdd -= OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyUse -= OnCurrencyAdd;
            CurrencyManager.OnCurrencyAdd += OnCurrencyAdd;
            CurrencyManager.OnCurrencyUse += OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyAdd += OnCurrencyAdd;
            CurrencyManager.OnClanCurrencyUse += OnCurrencyAdd;
            Init();
        }
        
        public void Validate()
        {
            AutoFind();
        }
    }
}
