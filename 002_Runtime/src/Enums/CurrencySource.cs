/*
 * Where a currency change came from; NOT_SPECIFIED is 0, the default when unset.
 */
namespace Runtime.Enums
{
    public enum CurrencySource
    {
        NOT_SPECIFIED,
        GROUND,
        STORAGE_BOX,
        DEAD,
        UPGRADE_BUILDING,
        DROP_BOX,
        EXCHANGE_BUILDING,
        AMMO_PRODUCER,
        INITIAL_DISPENSER,
        MOUNT_PURCHASE,
        CHEAT
    }
}
