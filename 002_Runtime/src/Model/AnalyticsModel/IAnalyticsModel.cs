/*
 * Saved analytics state: whether each id has been interacted with or updated, plus timers covering
 * all levels.
 */
namespace Runtime.Model.AnalyticsModel
{
 public interface IAnalyticsModel: ISaveLoad
 {
  bool HasInteractedBefore(string id);
  void SetInteracted(string id);
  bool HasUpdatedBefore(string id);
  void SetUpdated(string id);
  AllLevelsTimerModel AllLevelsTimerModel { get; }
 }
}
