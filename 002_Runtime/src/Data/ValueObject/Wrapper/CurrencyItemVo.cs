using System;
using Runtime.Enums;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// Pairs one currency with an amount. Value type, so assignments copy.
    /// </summary>
    [Serializable]
    public struct CurrencyItemVo
    {
        public CurrencyType currencyType;
        public int amount;
    }
}
