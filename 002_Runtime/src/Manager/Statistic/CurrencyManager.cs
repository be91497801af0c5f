using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine.Events;

namespace Runtime.Manager.Statistic
{
    /// <summary>
    /// Raised whenever any wallet gains or spends currency, for views that show totals.
    /// </summary>
    public static class CurrencyManager
    {
        public static UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnCurrencyAdd;
        public static UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnCurrencyUse;
        public static UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnClanCurrencyAdd;
        public static UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnClanCurrencyUse;
    }
}
