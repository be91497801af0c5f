/*
 * Weapon kinds; NONE comes first, so it is the enum's default zero value.
 */
namespace Runtime.Enums
{
 public enum WeaponType
 {
  NONE,
  MELEE,
  MAUSER_RIFLE,
  TANK_CANNON,
  AK,
  SHOTGUN,
  MORTAR,
  FLAMETHROWER,
  BAZOOKA,
  BOMB,
  HELICOPTER_ROCKET,
  HELICOPTER_ROCKET_EXPLOSION,
 } 
}
