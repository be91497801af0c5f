// Stand-in for Unity's coroutine types: Coroutine, the yield instructions and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase
        {
            Update,
            Fixed,
            EndOfFrame
        }

        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Phase phase;
        private Func<bool> _ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready() => _ready();

        internal void Wait(object instruction)
        {
            phase = Phase.Update;
            var frame = Time.frameCount;
            switch (instruction)
            {
                case WaitForSeconds w:
                    var until = Time.time + w.seconds;
                    _ready = () => Time.time >= until - 1e-5f;
                    break;
                case WaitForEndOfFrame _:
                    phase = Phase.EndOfFrame;
                    break;
                case WaitForFixedUpdate _:
                    phase = Phase.Fixed;
                    break;
                case Coroutine other:
                    _ready = () => other.done;
                    break;
                case AsyncOperation operation:
                    _ready = () => operation.isDone;
                    break;
                default:
                    _ready = () => Time.frameCount > frame;
                    break;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>As in Unity, the wait starts when it is first yielded and starts again each time it is yielded anew.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float _until = -1f;

        public WaitForSecondsRealtime(float time) => waitTime = time;

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f) _until = Time.unscaledTime + waitTime;
                if (Time.unscaledTime < _until - 1e-5f) return true;
                _until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) => _predicate = predicate;
        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) => _predicate = predicate;
        public override bool keepWaiting => _predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone and completed exist here; Unity's AsyncOperation also has progress, priority
        /// and allowSceneActivation.
        /// </summary>
        public bool isDone { get; internal set; }
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            try
            {
                completed?.Invoke(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
