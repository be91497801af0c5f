/*
 * Loads the injected scene additively, without unloading open scenes, through a coroutine run by
 * the update provider, then makes it the active scene. The start and the finish are each announced
 * on GameSignals with the scene name.
 */
using System.Collections;
using Runtime.Signals;
using UnityEngine.SceneManagement;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Controller.SceneCommands
{
    public class LoadSceneCommand : MVCCommand
    {
        [Inject] private string sceneName { get; set; }
        [Inject] private IUpdateProvider updateProvider { get; set; }
        [Inject] private GameSignals gameSignals { get; set; }
        
        public override void Execute()
        {
            updateProvider.StartUpdate(LoadScene(sceneName));
        }

        private IEnumerator LoadScene(string name)
        {
            gameSignals.OnSceneLoadStart.Dispatch(name);
            var async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
            // Yields one frame per check until the async load reports done.
            while (async.isDone==false)
            {
                yield return null;
            }
            // Looks the scene up only after loading finishes, so SetActiveScene gets a loaded
            // scene before OnSceneLoaded fires.
            var scene = SceneManager.GetSceneByName(name);
            SceneManager.SetActiveScene(scene);
            gameSignals.OnSceneLoaded.Dispatch(name);
        }
    }
}
