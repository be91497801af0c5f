// Stand-in for the maker's MVC framework commands (MVC.Base.Runtime.Concrete.Controller): a command with no
// payload, one or two; the command binder calls Execute with the signal's payload.
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace MVC.Base.Runtime.Concrete.Controller
{
    public abstract class MVCCommand : Command
    {
        /// <summary>Keeps hold of another command and runs it.</summary>
        protected void Retain(ICommand command) => command.Execute();
    }

    public abstract class MVCCommand<T> : Command
    {
        public abstract void Execute(T value);
    }

    public abstract class MVCCommand<T1, T2> : Command
    {
        public abstract void Execute(T1 value1, T2 value2);
    }
}
