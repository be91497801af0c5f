/*
 * Keys for sound effects, grouped loosely by source: weapon fire and explosions, currency,
 * building and player events, then idle and moving pairs for each vehicle. Each member's number is
 * its position in the list.
 */
namespace Runtime.Enums
{
    public enum SoundType
    {
        /// <summary>
        /// NONE is 0, so a sound field left unset holds it.
        /// </summary>
        NONE,
        MAUSER_FIRE,
        AK_FIRE,
        SHOTGUN_FIRE,
        BAZOOKA_FIRE,
        BAZOOKA_EXPLOSION,
        FLAMETHROWER_FIRE,
        TANK_FIRE,
        TANK_EXPLOSION,
        MORTAR_FIRE,
        MORTAR_EXPLOSION,
        BOMB_FIRE,
        BOMB_EXPLOSION,
        CHARGE,
        TAG_COLLECT,
        TAG_SPEND,
        BUILDING_UPGRADED,
        NUKE_ALARM,
        NUKE_EXPLODE,
        RANK_UP,
        NEW_SOLDIER_SPAWNED,
        CHARGE_AREA_ENTER,
        PLAYER_DEAD,
        PLAYER_RESPAWN,
        DROP_BOX_DOWN,
        DROP_BOX_OPEN,
        SOLDIER_EQUIP_WEAPON,
        MAX_CAPACITY,
        BASE_CAPTURED,
        FLAG_DROPPING,
        JEEP_IDLE,
        JEEP_MOVING,
        MOTOR_IDLE,
        MOTOR_MOVING,
        PLANE_IDLE,
        PLANE_MOVING,
        TRUCK_IDLE,
        TRUCK_MOVING,
        NUKE_BUTTON_CLICK,
        TANK_IDLE,
        TANK_MOVING,
        PLANE_BOMB_REARM,
        TANK_DEAD,
        AMMO_FACTORY_PRESS
    }
}
