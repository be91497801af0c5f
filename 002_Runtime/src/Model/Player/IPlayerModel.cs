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
 }
}
