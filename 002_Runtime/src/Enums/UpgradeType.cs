/*
 * Upgrade kinds, used as keys of the player's UpgradeData counts; NONE is the default zero value.
 */
namespace Runtime.Enums
{
 public enum UpgradeType
 {
  NONE,
  UP_BUILD_MAX_LEVEL,
 }
}
