/*
 * A wallet of currency amounts kept as one entry per currency type, each looked up with List.Find.
 * Amounts enter through the AddCurrency overload that takes a source, which honours an optional
 * capacity and raises OnCurrencyAdd, and leave through SpendCurrency, which raises
 * OnCurrencySpend. The plain AddCurrency and SetCurrency write the entry directly and raise no
 * event. Clone copies the amounts, capacity settings and handlers into a new wallet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Entity.CurrencyStacker;
using Runtime.Enums;
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class CurrencyVo : ICloneable
    {
        /// <summary>
        /// Raised once for each single unit added past the capacity, with the wallet, type, source
        /// pose and source kind.
        /// </summary>
        public UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnCurrencyAdd;
        public UnityAction<CurrencyVo, CurrencyType, CurrencySource> OnCurrencySpend;
        [SerializeField]
        public List<CurrencyItemVo> currencies = new List<CurrencyItemVo>();

        /// <summary>
        /// Parameterless constructor that Clone uses; it starts with an empty currency list.
        /// </summary>
        public CurrencyVo()
        {
        }

        /// <summary>
        /// The key of the building this wallet belongs to, and the amount it holds.
        /// </summary>
        [NonSerialized] public object ResourceDataBase;
        [NonSerialized] public ResourceContainer ResourceContainer = new ResourceContainer();

        /// <summary>
        /// A wallet holding one amount of one currency.
        /// </summary>
        public CurrencyVo(CurrencyType currencyType, int amount)
        {
            currencies.Add(new CurrencyItemVo { currencyType = currencyType, amount = amount });
        }

        [NonSerialized]
        public BaseCurrencyStacker baseCurrencyStackerRef;
        
        /// <summary>
        /// When false, IsCapacityFull is always false and totalCapacity is not read as a limit.
        /// </summary>
        public bool hasCapacity;
        public int totalCapacity;

        public void Clear() => currencies.Clear();
        
        /// <summary>
        /// Checks every item with no early exit; an empty list gives true. Each type asked for must
        /// already have an entry here.
        /// </summary>
        public bool HasEnoughCurrency(List<CurrencyItemVo> currencyItems)
        {
            var hasEnoughCurrency = true;

            foreach (var currencyItem in currencyItems)
            {
                if (GetCurrency(currencyItem.currencyType) < currencyItem.amount)
                {
                    hasEnoughCurrency = false;
                }
            }

            return hasEnoughCurrency;
        }
        
        /// <summary>
        /// The sum covers all currency types together, not only the one being added.
        /// </summary>
        public bool IsCapacityFull() => hasCapacity && currencies.Sum(item => item.amount) >= totalCapacity;
        
        /// <summary>
        /// Nothing here checks the balance, so spending more than is held leaves a negative amount.
        /// The type must already have an entry.
        /// </summary>
        public void SpendCurrency(CurrencyType currencyType, int amount, CurrencySource currencySource)
        {
            var currencyItemVo = currencies.Find(itemVo => itemVo.currencyType == currencyType);
            currencyItemVo.amount -= amount;
            
            OnCurrencySpend?.Invoke(this, currencyType, currencySource);
        }

        public void AddCurrency(CurrencyType currencyType, int amount, TransformVo source, CurrencySource currencySource)
        {
            // Zero or negative amounts are ignored, and no event is raised.
            if (amount <= 0) return;
            
            // When the wallet is already full, the capacity grows by the whole amount, which is
            // added at once without any OnCurrencyAdd event.
            if (IsCapacityFull())
            {
                totalCapacity += amount;
                AddCurrency(currencyType, amount, currencySource);
            }
            else
            {
                // Example: with a capacity of 5, 3 items held and an amount of 4, this fills 2 now and
                // the other 2 are added one by one, each raising OnCurrencyAdd; a wallet without a
                // capacity adds them all that way.
                var amountToBeFilled = hasCapacity ? Mathf.Clamp(totalCapacity - currencies.Sum(item => item.amount), 0, amount) : 0;
                AddCurrency(currencyType, amountToBeFilled, currencySource);

                // Raises the capacity by the part added one unit at a time. With capacity 5, 3
                // held and 4 added, it becomes 7, so the total reaches 7 after the loop. It grows
                // even when hasCapacity is false.
                totalCapacity += amount - amountToBeFilled;
                
                for (int i = amountToBeFilled; i < amount; i++)
                {
                    AddCurrency(currencyType, 1, currencySource);
                    // Raised after each unit, so handlers see the amount that already includes
                    // that unit.
                    OnCurrencyAdd?.Invoke(this, currencyType, source,currencySource);
                }
            }
        }

        /// <summary>
        /// Adds with no capacity check and no event. Negative amounts are accepted, and the type
        /// must already have an entry.
        /// </summary>
        public void AddCurrency(CurrencyType currencyType, int amount, CurrencySource currencySource)
        {
            var currencyItemVo = currencies.Find(itemVo => itemVo.currencyType == currencyType);
            var currentAmount = currencyItemVo.amount;
            currencyItemVo.amount += amount;
            SetCurrency(currencyType, currentAmount + amount);
        }

        public int GetCurrency(CurrencyType currencyType) => currencies.Find(itemVo => itemVo.currencyType == currencyType).amount;
        public void SetCurrency(CurrencyType currencyType, int amount)
        {
            currencies.Find(itemVo => itemVo.currencyType == currencyType).amount = amount;
        }

        /// <summary>
        /// The clone gets its own list, so adding or removing entries leaves the original alone.
        /// Its event handlers are shared, its ResourceContainer is a new empty one, and
        /// ResourceDataBase and baseCurrencyStackerRef stay unset.
        /// </summary>
        public object Clone()
        {
            return new CurrencyVo()
            {
                currencies      =  new List<CurrencyItemVo>(currencies),
                hasCapacity     =  hasCapacity,
                totalCapacity   =  totalCapacity,
                OnCurrencyAdd   =  OnCurrencyAdd,
                OnCurrencySpend =  OnCurrencySpend
            };
        }
    }
}
