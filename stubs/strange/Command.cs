// Stand-in for strangeioc's commands (strange.extensions.command.impl): a signal bound to command types; each
// dispatch creates the commands in order, injects them with the payload bound by type, and executes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;

        public CommandBinding To<T>() where T : Command
        {
            commands.Add(typeof(T));
            return this;
        }

        public CommandBinding Once()
        {
            once = true;
            return this;
        }
    }

    public class CommandBinder
    {
        private readonly InjectionBinder _injectionBinder;
        private readonly List<(BaseSignal signal, Action<object[]> listener)> _bound = new List<(BaseSignal, Action<object[]>)>();

        public CommandBinder(InjectionBinder injectionBinder) => _injectionBinder = injectionBinder;

        /// <summary>Binds the signal of that type (strange's signal classes), made a singleton if nothing binds it yet.</summary>
        public CommandBinding Bind<T>() where T : BaseSignal
        {
            if (_injectionBinder.GetBinding(typeof(T)) == null) _injectionBinder.Bind<T>().ToSingleton();
            return Bind(_injectionBinder.GetInstance<T>());
        }

        public CommandBinding Bind(BaseSignal signal)
        {
            var binding = new CommandBinding();
            Action<object[]> listener = null;
            listener = payload =>
            {
                if (binding.once) Unbind(signal, listener);
                foreach (var type in binding.commands.ToArray()) Run(type, payload, signal.PayloadTypes);
            };
            signal.AddRaw(listener);
            _bound.Add((signal, listener));
            return binding;
        }

        private void Unbind(BaseSignal signal, Action<object[]> listener)
        {
            signal.RemoveRaw(listener);
            _bound.RemoveAll(b => b.listener == listener);
        }

        /// <summary>Removes every binding this binder made (the context is going away).</summary>
        public void UnbindAll()
        {
            foreach (var (signal, listener) in _bound.ToArray()) Unbind(signal, listener);
        }

        private void Run(Type type, object[] payload, Type[] payloadTypes)
        {
            var scope = new InjectionBinder(_injectionBinder);
            for (var i = 0; i < payload.Length; i++)
            {
                // A null payload value is skipped and its type falls back on the parent binder;
                // strangeioc's signal command binder throws on a null payload value.
                if (payload[i] == null) continue;
                scope.Bind(payload[i].GetType()).ToValue(payload[i]).injected = true;
                scope.Bind(payloadTypes[i]).ToValue(payload[i]).injected = true;
            }

            var command = (Command)Activator.CreateInstance(type, true);
            scope.Inject(command);
            // A command's Execute whose parameter count equals the payload's length is called with
            // the payload; strangeioc only calls the parameterless Execute.
            var execute = payload.Length == 0 ? null : type.GetMethods().FirstOrDefault(m => m.Name == "Execute" && m.GetParameters().Length == payload.Length);
            try
            {
                if (execute != null) execute.Invoke(command, payload);
                else command.Execute();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
