// Stand-in for the maker's MVC framework context (MVC.Base.Runtime.Concrete.Context): started by a scene's root
// object, it holds the injection, command and mediation binders, maps the bindings, mediates the views of its scene,
// launches, and is removed with its root object.
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Signals;
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace MVC.Base.Runtime.Concrete.Context
{
    public class MVCContext
    {
        private static readonly List<MVCContext> Contexts = new List<MVCContext>();

        static MVCContext() => PlayerLoop.Resetting += Contexts.Clear;

        protected InjectionBinder injectionBinder { get; private set; }
        protected CommandBinder commandBinder { get; private set; }
        protected MediationBinder mediationBinder { get; private set; }
        public GameObject contextView { get; private set; }

        /// <summary>Starts the context on its root object: core bindings, mapBindings, the views already there; it launches
        /// on the first frame, when every object of its scene is awake.</summary>
        public MVCContext Start(MonoBehaviour root)
        {
            contextView = root.gameObject;
            injectionBinder = new InjectionBinder(InjectionBinder.Shared);
            commandBinder = new CommandBinder(injectionBinder);
            mediationBinder = new MediationBinder(injectionBinder);
            Contexts.Add(this);
            root.gameObject.AddComponent<ContextLifetime>().context = this;
            injectionBinder.Bind<GameObject>().ToValue(contextView);
            if (injectionBinder.GetBinding(typeof(IUpdateProvider)) == null)
            {
                var provider = new GameObject("[UpdateProvider]").AddComponent<UpdateProvider>();
                Object.DontDestroyOnLoad(provider.gameObject);
                injectionBinder.Bind<IUpdateProvider>().ToValue(provider).CrossContext();
                injectionBinder.Bind<ScreenSignals>().ToSingleton().CrossContext();
                injectionBinder.Bind<IObjectPoolModel>().To<ObjectPoolModel>().ToSingleton().CrossContext();
                injectionBinder.Bind<IMVCFunctionBinder>().To<MVCFunctionBinder>().ToSingleton().CrossContext();
            }

            mapBindings();
            foreach (var view in Object.FindObjectsOfType<Abstract.View.MVCView>().Where(v => For(v.gameObject) == this)) view.Register();
            return this;
        }

        protected virtual void mapBindings()
        {
        }

        public virtual void Launch()
        {
        }

        public virtual void OnRemove()
        {
        }

        /// <summary>The context of an object: the nearest root above it, else the one of its scene.</summary>
        internal static MVCContext For(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var own = Contexts.FirstOrDefault(c => c.contextView == t.gameObject);
                if (own != null) return own;
            }

            return Contexts.LastOrDefault(c => c.contextView && c.contextView.scene == go.scene);
        }

        internal void AddView(MonoBehaviour view) => mediationBinder.Trigger(view);

        internal void RemoveView(MonoBehaviour view) => mediationBinder.Remove(view);

        private void Remove()
        {
            mediationBinder.RemoveAll();
            commandBinder.UnbindAll();
            OnRemove();
            Contexts.Remove(this);
        }

        /// <summary>Launches the context once every object of its scene is awake, and removes it with its root.</summary>
        private sealed class ContextLifetime : MonoBehaviour
        {
            public MVCContext context;

            private void Start() => context.Launch();

            private void OnDestroy() => context.Remove();
        }
    }
}
