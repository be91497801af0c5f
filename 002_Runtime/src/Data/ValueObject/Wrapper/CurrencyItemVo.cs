using System;
using Runtime.Enums;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// Pairs one currency with an amount. Reference type, so a wallet updates its entries in place.
    /// </summary>
    [Serializable]
    public class CurrencyItemVo
    {
        public CurrencyType currencyType;
        public int amount;
    }
}
