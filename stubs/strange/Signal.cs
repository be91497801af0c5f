// Stand-in for strangeioc's signals (strange.extensions.signal.impl): listeners added once each, one-shot listeners,
// dispatch in the order of adding; the command binder listens through the same list.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        private readonly List<Delegate> _listeners = new List<Delegate>();
        private readonly HashSet<Delegate> _once = new HashSet<Delegate>();

        protected void Add(Delegate listener)
        {
            if (listener != null && !_listeners.Contains(listener)) _listeners.Add(listener);
        }

        protected void AddOnceListener(Delegate listener)
        {
            Add(listener);
            if (listener != null) _once.Add(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
            _once.Clear();
        }

        protected void Remove(Delegate listener)
        {
            _listeners.Remove(listener);
            _once.Remove(listener);
        }

        internal Type[] PayloadTypes
        {
            get
            {
                var type = GetType();
                while (!type.IsGenericType && type.BaseType != typeof(BaseSignal)) type = type.BaseType;
                return type.IsGenericType ? type.GetGenericArguments() : Type.EmptyTypes;
            }
        }

        /// <summary>Listener that takes the payload as an array (the command binder).</summary>
        internal void AddRaw(Action<object[]> listener) => Add(listener);

        internal void RemoveRaw(Action<object[]> listener) => Remove(listener);

        /// <summary>
        /// Raw listeners run in their place in the adding order here, while strangeioc's Signal
        /// calls its typed listeners and once-listeners before the base listener the command binder
        /// uses.
        /// </summary>
        protected void Raise(object[] payload, Action<Delegate> call)
        {
            foreach (var listener in _listeners.ToArray())
            {
                if (_once.Remove(listener)) _listeners.Remove(listener);
                if (listener is Action<object[]> raw) raw(payload);
                else call(listener);
            }
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) => Add(callback);
        public void AddOnce(Action callback) => AddOnceListener(callback);
        public void RemoveListener(Action callback) => Remove(callback);
        public void Dispatch() => Raise(Array.Empty<object>(), l => ((Action)l)());
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) => Add(callback);
        public void AddOnce(Action<T> callback) => AddOnceListener(callback);
        public void RemoveListener(Action<T> callback) => Remove(callback);
        public void Dispatch(T type1) => Raise(new object[] { type1 }, l => ((Action<T>)l)(type1));
    }

    /// <summary>
    /// This two-argument signal has no AddOnce, which strangeioc's two-argument Signal has.
    /// </summary>
    public class Signal<T, TU> : BaseSignal
    {
        public void AddListener(Action<T, TU> callback) => Add(callback);
        public void RemoveListener(Action<T, TU> callback) => Remove(callback);
        public void Dispatch(T type1, TU type2) => Raise(new object[] { type1, type2 }, l => ((Action<T, TU>)l)(type1, type2));
    }
}
