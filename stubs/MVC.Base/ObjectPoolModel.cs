// Stand-in for the maker's MVC framework object pool model (MVC.Base.Runtime.Abstract.Model): the pools of the pooled
// views; clearing returns every object they handed out.
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;

namespace MVC.Base.Runtime.Abstract.Model
{
    public interface IObjectPoolModel
    {
        void RecursiveDisableObjectWillRemovedFromPoolQueue();
    }

    internal sealed class ObjectPoolModel : IObjectPoolModel
    {
        public void RecursiveDisableObjectWillRemovedFromPoolQueue()
        {
            foreach (var view in Object.FindObjectsOfType<MVCPoolView>()) view.DespawnAll();
        }
    }
}
