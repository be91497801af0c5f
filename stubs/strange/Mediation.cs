// Stand-in for strangeioc's mediation (strange.extensions.mediation.impl): a view type bound to mediator types; when a
// view registers, each mediator is added beside it, injected with the view and OnRegister runs; OnRemove when it goes.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding To<T>() where T : Mediator
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder
    {
        private readonly InjectionBinder _injectionBinder;
        private readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();
        private readonly Dictionary<MonoBehaviour, List<Mediator>> _mediated = new Dictionary<MonoBehaviour, List<Mediator>>();

        public MediationBinder(InjectionBinder injectionBinder) => _injectionBinder = injectionBinder;

        public MediationBinding Bind<T>() where T : MonoBehaviour
        {
            if (!_bindings.TryGetValue(typeof(T), out var binding)) _bindings[typeof(T)] = binding = new MediationBinding();
            return binding;
        }

        /// <summary>Adds and registers the mediators bound to the view's type.</summary>
        public void Trigger(MonoBehaviour view)
        {
            if (_mediated.ContainsKey(view) || !_bindings.TryGetValue(view.GetType(), out var binding)) return;
            var list = _mediated[view] = new List<Mediator>();
            foreach (var type in binding.mediators)
            {
                var mediator = (Mediator)view.gameObject.AddComponent(type);
                var scope = new InjectionBinder(_injectionBinder);
                for (var t = view.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    scope.Bind(t).ToValue(view).injected = true;
                scope.Inject(mediator);
                mediator.OnRegister();
                list.Add(mediator);
            }
        }

        /// <summary>The view is going: its mediators get OnRemove.</summary>
        public void Remove(MonoBehaviour view)
        {
            if (!_mediated.TryGetValue(view, out var list)) return;
            _mediated.Remove(view);
            foreach (var mediator in list) mediator.OnRemove();
        }

        internal void RemoveAll()
        {
            foreach (var view in _mediated.Keys.ToArray()) Remove(view);
        }
    }
}
