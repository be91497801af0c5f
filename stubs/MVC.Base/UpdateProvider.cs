// Stand-in for the maker's MVC framework update provider (MVC.Base.Runtime.Abstract.Injectable.Provider): per-frame
// callbacks and coroutines for code that is not a MonoBehaviour (commands), run on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MVC.Base.Runtime.Abstract.Injectable.Provider
{
    public interface IUpdateProvider
    {
        void Add(Action callback);
        void Remove(Action callback);
        Coroutine StartUpdate(IEnumerator routine);
        Coroutine StartCoroutine(IEnumerator routine);
        object ExecuteOnUpdate();
    }

    internal sealed class UpdateProvider : MonoBehaviour, IUpdateProvider
    {
        private readonly List<Action> _callbacks = new List<Action>();

        public void Add(Action callback) => _callbacks.Add(callback);

        public void Remove(Action callback) => _callbacks.Remove(callback);

        public Coroutine StartUpdate(IEnumerator routine) => StartCoroutine(routine);

        /// <summary>Yielded by a routine to wait for the next frame's update.</summary>
        public object ExecuteOnUpdate() => null;

        private void Update()
        {
            foreach (var callback in _callbacks.ToArray())
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
