/*
 * Unloads the injected scene through a coroutine run by the update provider. OnSceneUnloadStart
 * and OnSceneUnloaded are dispatched with the scene name before and after the unload.
 */
using System.Collections;
using Runtime.Signals;
using UnityEngine.SceneManagement;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Sirenix.OdinInspector;

namespace Runtime.Controller.SceneCommands
{
    public class UnloadSceneCommand : MVCCommand
    {
        [Inject] private string sceneName { get; set; }
        [Inject] private IUpdateProvider updateProvider { get; set; }
        [Inject] private GameSignals gameSignals { get; set; }
        
        public override void Execute()
        {
            updateProvider.StartUpdate(UnloadScene(sceneName));
        }

        private IEnumerator UnloadScene(string name)
        {
            gameSignals.OnSceneUnloadStart.Dispatch(name);
            var async = SceneManager.UnloadSceneAsync(name);
            // Yields one frame per check, so OnSceneUnloaded fires only once the async unload
            // reports done.
            while (async.isDone==false)
            {
                yield return null;
            }
            gameSignals.OnSceneUnloaded.Dispatch(name);
        }
    }
}
