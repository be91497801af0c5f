/*
 * Disables the pooled objects queued for removal inside a coroutine run on the update provider,
 * then keeps that coroutine going for several more update steps without further work.
 */
using System.Collections;
using UnityEngine;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands
{
    public class ClearPoolCommand : MVCCommand
    {
        [Inject] private IObjectPoolModel  objectPoolModel  { get; set; }
        [Inject] private IUpdateProvider updateProvider    { get; set; }

        public override void Execute()
        {
            // A colored warning is logged on every execution, before the deactivation starts.
            Debug.LogWarningFormat("<color=#fa5790>Deactivating pools!</color> <color=#fa5770>Platforms specific because of Streamlining!</color>");
            updateProvider.StartCoroutine(Deactivate());
        }

        private IEnumerator Deactivate()
        {
            objectPoolModel.RecursiveDisableObjectWillRemovedFromPoolQueue();

            // After the disable call, the coroutine yields once with null and then five times on
            // ExecuteOnUpdate; nothing follows these waits.
            yield return null;
            yield return updateProvider.ExecuteOnUpdate();
            yield return updateProvider.ExecuteOnUpdate();
            yield return updateProvider.ExecuteOnUpdate();
            yield return updateProvider.ExecuteOnUpdate();
            yield return updateProvider.ExecuteOnUpdate();
        }
    }
}
