/*
 * Building kinds; NONE is 0, so any unset field of this type reads NONE.
 */
namespace Runtime.Enums
{
    public enum BuildingType
    {
        NONE,
        SOLIDER_STACK,
        TENT,
        TANK_HANGAR,
        DISPENSER,
        RANK_AREA,
        CHARGE_AREA,
        AMMO_BUILDING,
        TANK_STACK,
        HEAL_ZONE,
        NUKE_BUILDING,
        MEDIC_TENT,
        STORAGE_BOX,
        DROP_BOX,
        MORTAR_BUILDING,
        MOUNT_BUILDING,
        AIRPORT_BUILDING,
        EXCHANGE_BUILDING,
        /// <summary>
        /// TENT_2 to TENT_4 are distinct members, so matching TENT alone misses them.
        /// </summary>
        TENT_2,
        TENT_3,
        TENT_4,
        STATUE_BUILDING,
        /// <summary>
        /// Sends units on to another stacking building.
        /// </summary>
        Warp
    }
}
