using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine.Events;

namespace Runtime.Inventory
{
    /// <summary>
    /// The storage inventory used by rank upgrades, with the same events as a wallet.
    /// </summary>
    public class RankUpgradeInventoryManager
    {
        public static RankUpgradeInventoryManager Instance = new RankUpgradeInventoryManager();
        public static int CurrentRankUpgradeUsage;

        public UnityAction<CurrencyVo, CurrencyType, TransformVo, CurrencySource> OnCurrencyAdd;
        public UnityAction<CurrencyVo, CurrencyType, CurrencySource> OnCurrencySpend;
    }
}
