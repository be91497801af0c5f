using Runtime.Enums;

namespace Runtime.Helper
{
    public static class CurrencyHelper
    {
        /// <summary>
        /// The dog tags are what the player collects and spends; ammo is not a currency of the player.
        /// </summary>
        public static bool IsLegitCurrency(CurrencyType currencyType) =>
            currencyType == CurrencyType.DOG_TAG_GREY || currencyType == CurrencyType.DOG_TAG_YELLOW;
    }
}
