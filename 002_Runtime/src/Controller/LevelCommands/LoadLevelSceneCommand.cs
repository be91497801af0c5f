using UnityEngine.SceneManagement;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Dispatcher;
using Runtime.Dispatcher.ViewControllerDispatcher;
using Runtime.Game.Managers.Level;
using Runtime.Game.Scene.MapRider;
using Runtime.Managers.PoolingObjects.PoolingObjects;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Loads one fixed level scene and signals once it has finished loading.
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
        
        #endregion

        #endregion
        
        
        public override void Execute()
        {
            string LevelScene = "GS8_Level_0005";
            // Additive mode keeps the current scene loaded alongside the level. The lambda ignores
            // the operation and passes the captured scene name.
            SceneManager.LoadSceneAsync(LevelScene, LoadSceneMode.Additive).completed += (operation) => OnSceneLoaded(LevelScene);
        }

        
        private void OnSceneLoaded(string sceneLoaded)
        {
           // Closing the loading canvas comes before the level-loaded signal, so listeners of the
           // second signal run with the loading screen already closed.
           gameSignals.OnCloseLoadingCanvas?.Invoke();
           gameSignals.OnLevelLoaded?.Invoke();
        }
    }
}
