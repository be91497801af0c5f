/*
 * Currency kinds; DOG_TAG_GREY is 0, so unset fields read as it.
 */
namespace Runtime.Enums
{
    public enum CurrencyType
    {
        DOG_TAG_GREY,
        DOG_TAG_YELLOW,
        AMMO
    }
}
