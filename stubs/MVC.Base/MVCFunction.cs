// Stand-in for the maker's MVC framework functions (MVC.Base.Runtime.Abstract.Controller): a command that returns a
// value, made and injected per call by the function binder.
namespace MVC.Base.Runtime.Abstract.Controller
{
    public abstract class MVCFunction<TResult, T1>
    {
        public abstract TResult Execute(T1 value);
    }

    public abstract class MVCFunction<TResult, T1, T2>
    {
        public abstract TResult Execute(T1 value1, T2 value2);
    }

    public interface IMVCFunctionBinder
    {
        /// <summary>A new function of the type, injected, ready to execute.</summary>
        T GetFunction<T>() where T : new();
    }

    internal sealed class MVCFunctionBinder : IMVCFunctionBinder
    {
        public T GetFunction<T>() where T : new()
        {
            var function = new T();
            strange.extensions.injector.impl.InjectionBinder.Shared.Inject(function);
            return function;
        }
    }
}
