/*
 * Saved record of which buildings, by name, are unlocked; each name can be set or reset.
 */
namespace Runtime.Model.Headquarters
{
 public interface IBuildingUnlockHistoryModel : ISaveLoad
 {
  bool HasUnlockedBuilding(string buildingName);
  void SetBuildingUnlocked(string buildingName);
  void ResetBuildingUnlocked(string buildingName);
 }  
}
