// Stand-in for the maker's WelbeDex manager facade: one instance per manager type, made on first request
// (a manager that is a MonoBehaviour lives on its own object that survives scene loads).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelbeDex.Utilities
{
    public static class ManagerFacade
    {
        private static readonly Dictionary<Type, object> Managers = new Dictionary<Type, object>();

        static ManagerFacade() => PlayerLoop.Resetting += Managers.Clear;

        public static T GetManager<T>() where T : class
        {
            if (Managers.TryGetValue(typeof(T), out var manager) && (!(manager is UnityEngine.Object o) || o)) return (T)manager;
            if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                var go = new GameObject(typeof(T).Name);
                UnityEngine.Object.DontDestroyOnLoad(go);
                manager = go.AddComponent(typeof(T));
            }
            else manager = Activator.CreateInstance(typeof(T), true);

            Managers[typeof(T)] = manager;
            return (T)manager;
        }
    }
}
