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

        /// <summary>
        /// The grey dog tags the building holds.
        /// </summary>
        public int Money => currencyVo.GetCurrency(Enums.CurrencyType.DOG_TAG_GREY);

        /// <summary>
        /// A holder has no timed income: Init, PayAllTax and ClearAllTimeRelatedData leave it as
        /// it is.
        /// </summary>
        public void Init()
        {
        }

        public void PayAllTax()
        {
        }

        public void ClearAllTimeRelatedData()
        {
        }
    }
}
