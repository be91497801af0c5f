using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Signals;

namespace Runtime.Extensions
{
    public static class CurrencyExt
    {
        /// <summary>
        /// Always reports success and has no other effect.
        /// </summary>
        public static bool VisualTransaction(this CurrencyVo source, CurrencyVo destination,
            CurrencyType currencyType,
            int amount, CurrencySource currencySource)
        {
            return true;
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public static void ExchangeTransaction(this CurrencyVo source, TransformVo exchangePointDest,
            TransformVo exchangePointSource,
            GameplaySignals gameplaySignals)
        {
        }
    }
}
