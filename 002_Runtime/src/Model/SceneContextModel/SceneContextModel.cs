/*
 * Maps game contexts to scene names in both directions, using a scene-context asset loaded once
 * from Resources when the model is constructed. Every getter reads that asset, so none of them
 * works before OnPostConstruct has run.
 */
using System.Linq;
using Runtime.Constants;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.SceneContextModel
{
    public class SceneContextModel : ISceneContextModel
    {
        private CD_SceneContextMap _sceneContextMap;

        [PostConstruct]
        private void OnPostConstruct()
        {
            // Resources.Load returns null when nothing is stored at the path, and every getter
            // would then throw a NullReferenceException.
            _sceneContextMap = Resources.Load<CD_SceneContextMap>(Paths.CD_SCENE_CONTEXT_MAP);
        }

        public ContextType GetInitialContext() => _sceneContextMap.initialSceneContext;

        public string GetSceneName(ContextType contextType) => _sceneContextMap.sceneContextMap[contextType];

        /// <summary>
        /// A scene the map does not name has no context: NONE.
        /// </summary>
        public ContextType GetContextType(string sceneName) =>
            _sceneContextMap.sceneContextMap.FirstOrDefault(pair => pair.Value == sceneName).Key;
    }
}
