/*
 * Saved upgrade progress: the current level, the upgrade count and config data per index.
 */
using Runtime.Data.ValueObject;

namespace Runtime.Model.Upgrade
{
 public interface IRuntimeUpgradeModel : ISaveLoad
 {
  int currentUpgradeLevel { get; set; }

  UpgradeConfigData GetUpgradeData(int index);
  int upgradeCount { get; }
 }
}
