using System.Collections;
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Stack
{
    /// <summary>
    /// The units of one currency in a wallet as a stack of collectables, one item a unit, drawn from
    /// where its holder stands.
    /// </summary>
    public class CurrencyStack
    {
        public readonly CurrencyItems Collectables;
        private readonly Transform _holder;

        public CurrencyStack(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource, Transform holder)
        {
            Collectables = new CurrencyItems(new CurrencyItem(currencyVo, currencyType, currencySource));
            _holder = holder;
        }

        /// <summary>
        /// The first item, leaving from where the holder stands; it stays in the stack until it is
        /// removed and destroyed.
        /// </summary>
        public TransformVo DrawStack() => new TransformVo(_holder);
    }

    public class CurrencyItems : IEnumerable<CurrencyItem>
    {
        private readonly CurrencyItem _item;

        public CurrencyItems(CurrencyItem item) => _item = item;

        public void RemoveFirstItem(out CurrencyItem item) => item = _item.Amount > 0 ? _item : null;

        public IEnumerator<CurrencyItem> GetEnumerator()
        {
            for (var i = 0; i < _item.Amount; i++) yield return _item;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A unit of the wallet's currency: destroying it spends it, and the wallet's stacker takes
    /// its visual off the pile.
    /// </summary>
    public class CurrencyItem
    {
        private readonly CurrencyVo _currencyVo;
        private readonly CurrencyType _currencyType;
        private readonly CurrencySource _currencySource;

        public CurrencyItem(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource)
        {
            _currencyVo = currencyVo;
            _currencyType = currencyType;
            _currencySource = currencySource;
        }

        public int Amount => _currencyVo.GetCurrency(_currencyType);
        public CurrencyItem OrbitCollectableMono => this;

        public void Destroy() => _currencyVo.SpendCurrency(_currencyType, 1, _currencySource);
    }
}
