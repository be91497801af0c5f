// Stand-in for the Unity player loop: the frame loop the host advances, MonoBehaviour messages in Unity's order,
// coroutines, Invoke, delayed Destroy, application quit, and a reset for tests that boot the game more than once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Every frame adds exactly this much unscaled time, where Unity measures real elapsed
        /// time. So with the default fixedDeltaTime of 0.02, the first frame reaches time 0.0167
        /// and runs no FixedUpdate, while the second reaches 0.0333 and runs one.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float due)> Invocations = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object target, float due)> Destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Raised by Reset, so other stand-ins drop their static state too.</summary>
        public static event Action Resetting;

        public static bool IsQuitting { get; private set; }

        /// <summary>Advances the game by the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (var i = 0; i < frames; i++) Frame();
        }

        private static void Frame()
        {
            Time.Advance(FrameTime);
            SceneManager.ProcessPending();
            foreach (var b in Behaviours.ToArray())
            {
                if (b.started || !b.awakened || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start");
            }

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.BeginFixed();
                Broadcast("FixedUpdate");
                Physics.Simulate();
                Resume(c => c.phase == Coroutine.Phase.Fixed);
                Time.EndFixed();
            }

            Broadcast("Update");
            Resume(c => c.phase == Coroutine.Phase.Update && c.Ready());
            RunInvocations();
            AI.NavMeshAgent.StepAll(Time.deltaTime);
            Broadcast("LateUpdate");
            Resume(c => c.phase == Coroutine.Phase.EndOfFrame);
            RunDestroys(Time.time);
        }

        /// <summary>Quits the way Unity does: OnApplicationQuit on every behaviour, prefs saved, then everything destroyed.</summary>
        public static void Quit()
        {
            if (IsQuitting) return;
            IsQuitting = true;
            foreach (var b in Behaviours.ToArray())
                if (b && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (var go in GameObject.AllLive().Where(g => g.transform.parent == null).ToArray()) Object.DestroyNow(go);
        }

        /// <summary>Drops every object, scene, timer and cache, as a fresh start of the player.</summary>
        public static void Reset()
        {
            Behaviours.Clear();
            Coroutines.Clear();
            Invocations.Clear();
            Destroys.Clear();
            GameObject.ResetAll();
            Time.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            IsQuitting = false;
            Resetting?.Invoke();
        }

        internal static void Broadcast(string message)
        {
            foreach (var b in Behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled)
                    Call(b, message);
        }

        internal static void Send(GameObject go, string message, object value)
        {
            foreach (var b in go.GetComponents<MonoBehaviour>())
                if (b.awakened && b.isActiveAndEnabled)
                    Call(b, message, value, true);
        }

        internal static MethodInfo Find(Type type, string message, int parameters)
        {
            var key = (type, message, parameters);
            if (Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
            return Methods[key] = found;
        }

        internal static void Call(MonoBehaviour b, string message, object value = null, bool hasValue = false)
        {
            var withValue = hasValue ? Find(b.GetType(), message, 1) : null;
            var method = withValue ?? Find(b.GetType(), message, 0);
            if (method == null) return;
            try
            {
                var result = method.Invoke(b, withValue != null ? new[] { value } : null);
                if (result is IEnumerator routine && b.gameObject.activeInHierarchy) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // ---- component lifetime -------------------------------------------------------------------------------------

        /// <summary>Objects of a prefab, or of a scene still being built, get no messages.</summary>
        private static bool Dormant(GameObject go) => go.sceneData == null || go.sceneData.isAsset || go.sceneData.isLoading;

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b && !Dormant(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
        }

        /// <summary>Wakes a hierarchy that was built or copied as a whole: Awake and OnEnable once every part exists.</summary>
        internal static void Activate(GameObject root)
        {
            if (Dormant(root)) return;
            foreach (var go in root.Descendants(false).ToArray())
            foreach (var b in go.GetComponents<MonoBehaviour>())
                if (go.activeInHierarchy)
                    Wake(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (b.awakened || !b) return;
            b.awakened = true;
            Behaviours.Add(b);
            Call(b, "Awake");
            if (b && b.enabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        private static void Enable(MonoBehaviour b)
        {
            if (b.onEnableCalled) return;
            b.onEnableCalled = true;
            Call(b, "OnEnable");
        }

        private static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (Dormant(go)) return;
            foreach (var g in go.Descendants(true).ToArray())
            {
                if (g.activeInHierarchy != nowActive) continue;
                foreach (var b in g.GetComponents<MonoBehaviour>())
                {
                    if (nowActive)
                    {
                        if (!b.awakened) Wake(b);
                        else if (b.enabled) Enable(b);
                    }
                    else if (b.awakened)
                    {
                        Disable(b);
                        StopCoroutines(b);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.awakened || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Enable(b);
            else Disable(b);
        }

        internal static void ComponentRemoved(Component c)
        {
            if (!(c is MonoBehaviour b) || !b.awakened) return;
            Disable(b);
            Call(b, "OnDestroy");
            StopCoroutines(b);
            CancelInvoke(b);
            Behaviours.Remove(b);
        }

        internal static void ScheduleDestroy(Object target, float delay) => Destroys.Add((target, Time.time + delay));

        private static void RunDestroys(float now)
        {
            var due = Destroys.Where(d => d.due <= now).ToArray();
            Destroys.RemoveAll(d => d.due <= now);
            foreach (var d in due) Object.DestroyNow(d.target);
        }

        // ---- coroutines ---------------------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine coroutine)
        {
            if (coroutine != null && coroutine.owner == owner) Finish(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in Coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Finish(c);
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            Coroutines.Remove(c);
        }

        private static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in Coroutines.Where(c => !c.done && due(c)).ToArray())
                if (!c.done)
                    Advance(c);
        }

        private static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }

                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }

                var current = top.Current;
                if (current is IEnumerator nested && !(current is Coroutine))
                {
                    c.stack.Push(nested);
                    continue;
                }

                c.Wait(current);
                return;
            }

            Finish(c);
        }

        // ---- Invoke -------------------------------------------------------------------------------------------------

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => Invocations.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner) => Invocations.RemoveAll(i => ReferenceEquals(i.owner, owner));

        /// <summary>
        /// A method name that the owner lacks is skipped silently, because Call returns when it
        /// finds no method; Unity logs an error for such an Invoke.
        /// </summary>
        private static void RunInvocations()
        {
            var due = Invocations.Where(i => i.due <= Time.time).ToArray();
            Invocations.RemoveAll(i => i.due <= Time.time);
            foreach (var i in due)
                if (i.owner)
                    Call(i.owner, i.method);
        }
    }
}
