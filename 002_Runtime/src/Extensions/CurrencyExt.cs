using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Signals;

namespace Runtime.Extensions
{
    public static class CurrencyExt
    {
        /// <summary>
        /// Moves amount from source to destination; the added currency comes from the source's
        /// stacker. Fails without change when source holds too little.
        /// </summary>
        public static bool VisualTransaction(this CurrencyVo source, CurrencyVo destination,
            CurrencyType currencyType,
            int amount, CurrencySource currencySource)
        {
            if (source.GetCurrency(currencyType) < amount) return false;
            source.SpendCurrency(currencyType, amount, currencySource);
            var sourceTransform = source.baseCurrencyStackerRef ? new TransformVo(source.baseCurrencyStackerRef.transform) : TransformVo.Empty;
            destination.AddCurrency(currencyType, amount, sourceTransform, currencySource);
            return true;
        }

        /// <summary>
        /// Exchanges every grey tag for a yellow one, one for one, at the exchange point.
        /// </summary>
        public static void ExchangeTransaction(this CurrencyVo source, TransformVo exchangePointDest,
            TransformVo exchangePointSource,
            GameplaySignals gameplaySignals)
        {
            var greyCount = source.GetCurrency(CurrencyType.DOG_TAG_GREY);
            if (greyCount <= 0) return;
            source.SpendCurrency(CurrencyType.DOG_TAG_GREY, greyCount, CurrencySource.EXCHANGE_BUILDING);
            source.AddCurrency(CurrencyType.DOG_TAG_YELLOW, greyCount, exchangePointDest, CurrencySource.EXCHANGE_BUILDING);
        }
    }
}
