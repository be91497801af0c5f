using System.Collections;
using Runtime.Constants;
using Runtime.Data.UnityObject;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Runtime.Entity
{
    public class LoadMainScene : MonoBehaviour
    {
        /// <summary>
        /// Loads the scene of the initial context named in the scene context map.
        /// </summary>
        public IEnumerator Start()
        {
            var sceneContextMap = Resources.Load<CD_SceneContextMap>(Paths.CD_SCENE_CONTEXT_MAP);
            yield return SceneManager.LoadSceneAsync(sceneContextMap.sceneContextMap[sceneContextMap.initialSceneContext]);
        }
    }
}
