using System;
using Runtime.Data.ValueObject.Wrapper;

namespace Runtime.Data.ValueObject
{
    /// <summary>
    /// Building data that also carries a currency amount.
    /// </summary>
    [Serializable]
    public class CurrencyHolderBuildingVo : BuildingVo
    {
        public CurrencyVo currencyVo;
    }
}
