using UnityEngine.SceneManagement;

namespace NorreFen.LiteFPSCounter
{
    /// <summary>
    /// Scene switching for the FPS counter examples, over the scenes in build order.
    /// </summary>
    public class LiteFPSCounterManager
    {
        public static LiteFPSCounterManager Instance = new LiteFPSCounterManager();

        public int GetSceneCount() => SceneManager.sceneCountInBuildSettings;
        public int GetActiveBuildIndex() => SceneManager.GetActiveScene().buildIndex;
        public string GetActiveSceneName() => SceneManager.GetActiveScene().name;
        public void SetActiveScene(int buildIndex) => SceneManager.LoadScene(buildIndex);
    }
}
