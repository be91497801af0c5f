/*
 * Unloads the current level's scene, then the level context scene, then loads the context scene
 * again, one step per unload callback. Execute looks up the level by the player's current level
 * index, keeps it in _levelVo for the callback, and subscribes before asking for the unload. The
 * listener stays subscribed across both unloads and is removed only once the context scene has
 * gone; unload reports for any other scene are ignored.
 */
using System;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Runtime.Controller.LevelCommands
{
    public class UnloadLevelSceneCommand : MVCCommand
    {
        #region Self Variables

        #region Private Variables

        private LevelVo _levelVo;

        #endregion

        #endregion

        #region Injection

        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private GameSignals gameSignals { get; set; }
        [Inject] private Model.SceneContextModel.ISceneContextModel sceneContextModel { get; set; }

        #endregion

        public override void Execute()
        {
            _levelVo = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex);
            // Subscribing before the dispatch means an unload reported during the dispatch call is
            // still seen.
            gameSignals.OnSceneUnloaded.AddListener(OnSceneUnloaded);
            gameSignals.UnloadScene.Dispatch(_levelVo.sceneName);
        }
        
        /// <summary>
        /// Scene-unload callback, keyed by scene name. It runs after Execute, once the unload has
        /// finished: the level context's scene goes next, and is loaded again to start the next level.
        /// </summary>
        private void OnSceneUnloaded(string sceneName)
        {
            var levelContextScene = sceneContextModel.GetSceneName(ContextType.LEVEL_CONTEXT);
            if (sceneName == _levelVo.sceneName)
            {
                gameSignals.UnloadScene.Dispatch(levelContextScene);
                return;
            }

            if (sceneName != levelContextScene) return;
            gameSignals.OnSceneUnloaded.RemoveListener(OnSceneUnloaded);
            gameSignals.LoadScene.Dispatch(levelContextScene);
        }
      
    }
}
