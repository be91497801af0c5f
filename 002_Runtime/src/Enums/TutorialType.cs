/*
 * Tutorial kinds; ITutorialModel records whether each is completed for a given level index.
 */
namespace Runtime.Enums
{
 public enum TutorialType
 {
  SHOW_FIRST_TENT,
  SHOW_RANK_AREA,
  SHOW_FLAG,
  USE_NUKE,
  USE_AIRPORT,
  AMMO_UPGRADE,
  Collect,
 } 
}
