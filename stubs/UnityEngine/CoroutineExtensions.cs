// Stand-in for the coroutine helper the game calls on a Coroutine handle: whether it is still running.
namespace UnityEngine
{
    public static class CoroutineExtensions
    {
        /// <summary>False for a null handle or a finished coroutine.</summary>
        public static bool isRunning(this Coroutine coroutine) => coroutine != null && !coroutine.done;
    }
}
