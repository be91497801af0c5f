using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;

namespace Runtime.Model.Player
{
 public interface IPlayerModel : ISaveLoad
 {
  /// <summary>
  /// loadLevelIndex and currentLevelIndex are separate, so the level being loaded can differ from
  /// the one in play.
  /// </summary>
  int loadLevelIndex { get; set; }
   int currentLevelIndex { get; set; }
   int playerRankIndex { get; set; }
   bool currentLevelHasSavedProgress { get; set; }
   CurrencyVo PlayerCurrency { get; }
   MountType currentMount { get; set; }
   bool SoundEnabled { get; set; }
   bool HapticEnabled { get; set; }
   /// <summary>
   /// Lets code compare the stored app version with the running one.
   /// </summary>
   string LastAppVersion { get; set; }
   /// <summary>
   /// Debug level switching: the level picked, the first level past the reachable ones, and the
   /// level count.
   /// </summary>
   int TempSelectedLevel { get; }
   int TempLevelUpToProceed { get; }
   int TotalLevel { get; }
   /// <summary>
   /// Raises playerRankIndex by one.
   /// </summary>
   void IncreaseRank();
   /// <summary>
   /// The player's scene parts, the stack of items the player carries, the model signals the
   /// player's actions are sent on, and the seconds between two deliveries to a building.
   /// </summary>
   PlayerController PlayerController { get; }
   PlayerUnitMonoRefs PlayerUnitMonoRefs { get; }
   Runtime.Entity.Stack.CurrencyStack PlayerAttachableStack { get; }
   Runtime.Signals.ModelSignals ModelSignals { get; }
   float hqDeliverTime { get; }
   ReactiveValue<int> EnergyValue { get; }
   StartingHqLevelData StartingHQLevelData { get; }
   RuntimePlayerData RuntimeData { get; }
   PlayerData PlayerData { get; }
   /// <summary>
   /// -1 when the player is not in an event level.
   /// </summary>
   int CurrentEventLevelIndex { get; }
   bool IsTutorial { get; }
   int UnitPerLevelRandomSeedInterval { get; }
   Dictionary<UpgradeType, int> UpgradeData { get; }
 }
}
