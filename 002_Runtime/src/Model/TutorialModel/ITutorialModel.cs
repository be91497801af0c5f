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
  /// <summary>
  /// The tutorial's arrow, its state, and the number its settings give a tutorial.
  /// </summary>
  ArrowPointerSignal ArrowPointerSignal { get; }
  ReactiveValue<TutorialStates> TutorialStates { get; }
  int GetTutorialCustomParamAsInt(TutorialType tutorialType);
 }
}
