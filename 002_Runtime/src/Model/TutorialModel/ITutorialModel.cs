using Runtime.Enums;

namespace Runtime.Model.TutorialModel
{
 public interface ITutorialModel
 {
  /// <summary>
  /// Completion is tracked per tutorial type and per level.
  /// </summary>
  bool HasTutorialCompletedForLevel(TutorialType tutorialType, int levelIndex);
  void SetTutorialCompleted(TutorialType tutorialType, int levelIndex);
 }
}
