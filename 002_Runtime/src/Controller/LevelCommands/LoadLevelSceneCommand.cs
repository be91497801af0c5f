/*
 * Loads the scene of the player's current level additively, so scenes that are already open stay
 * loaded. When Unity reports that the async load has completed, it closes the loading canvas and
 * then signals that the level is initialized. Execute only starts the load and returns, and the
 * rest runs later from the completion callback.
 */
using UnityEngine.SceneManagement;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Loads the current level's scene and signals once it has finished loading.
    /// </summary>
    public class LoadLevelSceneCommand : MVCCommand
    {
        #region Self Variables

        #region Private Variables
        
        LevelVo _levelVo;
        
        #endregion

        #region Inject Variables
        
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private GameSignals gameSignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        
        #endregion

        #endregion
        
        
        public override void Execute()
        {
            // The level is chosen by the player's current level index through the config model's
            // cycled lookup, and its scene name drives the load.
            _levelVo = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex);
            string levelScene = _levelVo.sceneName;
            SceneManager.LoadSceneAsync(levelScene, LoadSceneMode.Additive).completed += (operation) => OnSceneLoaded(levelScene);
        }

        
        private void OnSceneLoaded(string sceneLoaded)
        {
           gameSignals.OnCloseLoadingCanvas.Dispatch();
           levelSignals.OnLevelInitialized.Dispatch();
        }
    }
}
