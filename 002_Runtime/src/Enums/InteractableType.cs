/*
 * Kinds of interactable; NONE is 0. Unity stores enum fields as numbers, so inserting a member
 * mid-list shifts every later saved value.
 */
namespace Runtime.Enums
{
    public enum InteractableType
    {
        NONE,
        UPGRADE_AREA,
        CHARGE_AREA,
        STORAGE_AREA_DEPOSIT,
        DOG_TAG,
        DISPENSER,
        ENEMY_FLAG,
        AMMO_PRODUCE_AREA,
        HEAL_AREA,
        NUKE_TRIGGER_AREA,
        MEDIC_TENT_GET_SOLDIERS,
        STORAGE_AREA_WITHDRAW,
        DROP_BOX,
        PURCHASE_MOUNT,
        AIRPORT_ENTER_PLANE,
        EXCHANGE_AREA
    }
}
