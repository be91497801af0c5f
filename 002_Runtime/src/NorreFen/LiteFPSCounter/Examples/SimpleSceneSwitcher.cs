/*
 * Steps through build scenes via LiteFPSCounterManager and shows the active scene's name and build
 * index in a text field.
 */
using NorreFen.LiteFPSCounter;
using UnityEngine;
using UnityEngine.UI;

namespace NorreFen.LiteFPSCounter.Examples
{
    public class SimpleSceneSwitcher : MonoBehaviour
    {
        public Text sceneNameText;

        // Start is called before the first frame update
        void Start()
        {
            UpdateSceneNameText();
        }

        /// <summary>
        /// Moves by buildIndexOffset and jumps to the opposite end on overrun rather than taking a
        /// modulo. With 3 scenes, index 2 plus 1 gives 0, and index 0 minus 1 gives 2.
        /// </summary>
        public void ChangeActiveScene(int buildIndexOffset)
        {
            int sceneCount = LiteFPSCounterManager.Instance.GetSceneCount();
            int activeSceneIndex = LiteFPSCounterManager.Instance.GetActiveBuildIndex() + buildIndexOffset;

            if (activeSceneIndex >= sceneCount)
            {
                activeSceneIndex = 0;
            }
            else if (activeSceneIndex < 0)
            {
                activeSceneIndex = sceneCount - 1;
            }

            LiteFPSCounterManager.Instance.SetActiveScene(activeSceneIndex);

            UpdateSceneNameText();
        }   

        void UpdateSceneNameText()
        {
            // The name goes on the first line and the build index on the second.
            sceneNameText.text = LiteFPSCounterManager.Instance.GetActiveSceneName() + '\n' + LiteFPSCounterManager.Instance.GetActiveBuildIndex().ToString();
        }
    }
}
