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

        /// <summary>
        /// The stack the player draws this building's currency from, its scene parts and what is
        /// breaking it down now; CurrencyAmount and MaxCurrencyAmount are the grey tags held and
        /// the most it holds.
        /// </summary>
        [NonSerialized] public Runtime.Entity.Stack.CollectableStack PlayerCollectableStack = new Runtime.Entity.Stack.CollectableStack();
        [NonSerialized] public Runtime.Entity.Stack.Belt.BuildingMonoRefs BuildingMonoRefs = new Runtime.Entity.Stack.Belt.BuildingMonoRefs();
        [NonSerialized] public System.Collections.Generic.List<object> BuildingBreakdownList = new System.Collections.Generic.List<object>();
        public int CurrencyAmount => Money;
        public int MaxCurrencyAmount => currencyVo.hasCapacity ? currencyVo.totalCapacity : Money;

        /// <summary>
        /// Lets go of the player once the building is empty.
        /// </summary>
        public void UnregisterController() => PlayerCollectableStack.ResetAll();

        /// <summary>
        /// Moves one unit of the first currency held into the wallet, as coming from source; false
        /// once the building is empty.
        /// </summary>
        public bool PayOneTo(CurrencyVo wallet, TransformVo source)
        {
            var held = currencyVo.currencies.Find(item => item.amount > 0);
            if (held == null) return false;
            currencyVo.SpendCurrency(held.currencyType, 1, Enums.CurrencySource.INITIAL_DISPENSER);
            wallet.AddCurrency(held.currencyType, 1, source, Enums.CurrencySource.INITIAL_DISPENSER);
            return true;
        }
    }
}
