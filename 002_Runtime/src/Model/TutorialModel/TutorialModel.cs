using System;
using System.Collections.Generic;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Enums;

namespace Runtime.Model.TutorialModel
{
    public class TutorialModel : ITutorialModel
    {
        /// <summary>
        /// The stored preference key; renaming it makes completed tutorials show again.
        /// </summary>
        private const string tutorialDataKey = "tutorial_data";
        private TutorialVo _tutorialVo;

        /// <summary>
        /// Completed tutorials, each as its type and level index.
        /// </summary>
        [Serializable]
        private class TutorialVo
        {
            public HashSet<string> completed = new HashSet<string>();
        }

        [PostConstruct]
        private void OnPostConstruct()
        {
            this.LoadPlayerPrefs(tutorialDataKey, out _tutorialVo);
        }

        public bool HasTutorialCompletedForLevel(TutorialType tutorialType, int levelIndex) =>
            _tutorialVo.completed.Contains(tutorialType + "_" + levelIndex);

        public void SetTutorialCompleted(TutorialType tutorialType, int levelIndex)
        {
            // Every completion is written at once.
            _tutorialVo.completed.Add(tutorialType + "_" + levelIndex);
            this.SavePlayerPrefs(tutorialDataKey, _tutorialVo);
        }

        public ArrowPointerSignal ArrowPointerSignal { get; } = new ArrowPointerSignal();
        public ReactiveValue<TutorialStates> TutorialStates { get; } = new ReactiveValue<TutorialStates>();

        /// <summary>
        /// The rank-area tutorial asks for the player's first rank; no other tutorial has a setting, so each gives 0.
        /// </summary>
        public int GetTutorialCustomParamAsInt(TutorialType tutorialType) => tutorialType == TutorialType.SHOW_RANK_AREA ? 1 : 0;
    }
}
