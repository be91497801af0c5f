// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced by the frame loop, with eases, delays, loops,
// completion callbacks, kills, and the Transform/Rigidbody/Image shortcuts the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine,
        OutSine,
        OutQuad,
        InOutQuad,
        OutQuart,
        OutBack,
        OutFlash
    }

    public enum LoopType
    {
        Restart
    }

    public enum UpdateType
    {
        Normal,
        Fixed
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onStepComplete;
        internal object target;
        internal object id;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal UpdateType updateType;
        internal bool killed;
        private float _elapsed;
        private int _loopsDone;
        private bool _started;

        internal abstract float Duration { get; }

        /// <summary>Length with delay and loops; infinite loops count once.</summary>
        internal float FullLength => delay + Duration * Math.Max(loops, 1);

        public bool IsActive() => !killed;

        /// <summary>
        /// The body is empty: this stub has no pausing, and every tween runs from the moment it is
        /// created, as DOTween's default autoplay does.
        /// </summary>
        public void Play()
        {
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete)
            {
                if (!_started)
                {
                    _started = true;
                    Begin();
                }

                Render(Duration);
                onComplete?.Invoke();
            }

            killed = true;
        }

        public void Restart()
        {
            if (killed) return;
            _elapsed = 0f;
            _loopsDone = 0;
            Rewind();
        }

        internal void SeekTo(float time)
        {
            if (time >= _elapsed) Step(time - _elapsed);
        }

        internal void Step(float deltaTime)
        {
            if (killed) return;
            if (target is Object o && !o)
            {
                killed = true;
                return;
            }

            _elapsed += deltaTime;
            if (_elapsed < delay) return;
            if (!_started)
            {
                _started = true;
                Begin();
            }

            var local = _elapsed - delay - _loopsDone * Duration;
            while (local >= Duration - 1e-5f)
            {
                Render(Duration);
                _loopsDone++;
                onStepComplete?.Invoke();
                if (Duration <= 0f || loops >= 0 && _loopsDone >= loops)
                {
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }

                local -= Duration;
                Rewind();
            }

            Render(local);
        }

        /// <summary>Back to the start for another loop or a restart inside a sequence.</summary>
        internal virtual void Rewind()
        {
        }

        internal virtual void Begin()
        {
        }

        internal abstract void Render(float time);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
                case Ease.OutQuart:
                    return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    var u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                // Ease.OutFlash and any other unlisted ease fall to this OutQuad curve, unlike
                // DOTween, which gives the Flash eases their own curves.
                default:
                    return t * (2f - t);
            }
        }
    }

    /// <summary>Tweens one value from where it is when the tween starts (after its delay) to the end value.</summary>
    public sealed class Tweener : Tween
    {
        private readonly float _duration;
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;
        internal bool from;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            _duration = duration;
            _begin = begin;
            DOTween.Add(this);
        }

        internal override float Duration => _duration;

        internal override void Begin() => _apply = _begin();

        internal override void Render(float time)
        {
            var t = Evaluate(ease, _duration <= 0f ? 1f : Mathf.Clamp01(time / _duration));
            _apply?.Invoke(from ? 1f - t : t);
        }
    }

    /// <summary>Tweens placed on a timeline: Append after the last, Join with the last, intervals and callbacks.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> _items = new List<(float, Tween)>();
        private float _end;
        private float _lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        internal override float Duration => _end;

        public Sequence Append(Tween tween) => Insert(_end, tween);

        public Sequence Join(Tween tween) => Insert(_lastStart, tween);

        public Sequence AppendInterval(float interval)
        {
            _end += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => Append(new Callback { onComplete = callback });

        private Sequence Insert(float start, Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add((start, tween));
            _lastStart = start;
            _end = Math.Max(_end, start + tween.FullLength);
            return this;
        }

        /// <summary>
        /// Children are seeked by raw sequence time and Evaluate is never called, so an ease set on
        /// a Sequence has no effect in this stub, unlike DOTween, which eases the whole sequence
        /// timeline.
        /// </summary>
        internal override void Render(float time)
        {
            foreach (var (start, tween) in _items) tween.SeekTo(time - start);
        }

        internal override void Rewind()
        {
            foreach (var (_, tween) in _items)
            {
                tween.killed = false;
                tween.Restart();
            }
        }

        private sealed class Callback : Tween
        {
            internal override float Duration => 0f;

            internal override void Render(float time)
            {
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static Driver _driver;

        static DOTween() => PlayerLoop.Resetting += () =>
        {
            Tweens.Clear();
            _driver = null;
        };

        internal static void Add(Tween tween)
        {
            if (!_driver)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<Driver>();
            }

            Tweens.Add(tween);
        }

        internal static void Remove(Tween tween) => Tweens.Remove(tween);

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new Tweener(null, duration, () => t => setter(startValue + (endValue - startValue) * t));

        /// <summary>Kills every tween of that target (or id).</summary>
        public static void Kill(object targetOrId, bool complete = false)
        {
            foreach (var tween in Tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToArray()) tween.Kill(complete);
            Tweens.RemoveAll(t => t.killed);
        }

        private static void Update(UpdateType type)
        {
            foreach (var tween in Tweens.Where(t => t.updateType == type).ToArray()) tween.Step(Time.deltaTime);
            Tweens.RemoveAll(t => t.killed);
        }

        private sealed class Driver : MonoBehaviour
        {
            private void Update() => DOTween.Update(UpdateType.Normal);

            private void FixedUpdate() => DOTween.Update(UpdateType.Fixed);
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// Like every tween in this stub, the delay runs on scaled Time.deltaTime, while DOTween's
        /// DelayedCall ignores the time scale by default.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback) =>
            new Tweener(null, 0f, () => null) { delay = delay, onComplete = callback };
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            t.updateType = updateType;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        /// <summary>Called at the end of every loop.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Plays the tween from the given end value back to the current one.</summary>
        public static Tweener From(this Tweener t)
        {
            // The end value is reached only when the tween begins, after its delay, because Begin
            // captures the start then; DOTween applies a From tween's start value as soon as the
            // tween is created.
            t.from = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            new Tweener(target, duration, () =>
            {
                var start = get();
                return t => set(start + (end - start) * t);
            });

        private static Tweener Rotation(object target, Func<Quaternion> get, Action<Quaternion> set, Quaternion end, float duration) =>
            new Tweener(target, duration, () =>
            {
                var start = get();
                return t => set(Quaternion.Slerp(start, end, t));
            });

        /// <summary>Tweens one axis (0 x, 1 y, 2 z) and leaves the others as they are.</summary>
        private static Tweener Axis(object target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration) =>
            new Tweener(target, duration, () =>
            {
                var v = get();
                var start = axis == 0 ? v.x : axis == 1 ? v.y : v.z;
                return t =>
                {
                    var value = start + (end - start) * t;
                    var now = get();
                    set(new Vector3(axis == 0 ? value : now.x, axis == 1 ? value : now.y, axis == 2 ? value : now.z));
                };
            });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.position, v => target.position = v, 0, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.position, v => target.position = v, 1, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 2, endValue, duration);

        /// <summary>Moves by the given amount, adding to whatever else moves the object.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var applied = Vector3.zero;
                return t =>
                {
                    var next = byValue * t;
                    target.localPosition += next - applied;
                    applied = next;
                };
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            Rotation(target, () => target.rotation, q => target.rotation = q, Quaternion.Euler(endValue), duration);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            target.DOLocalRotateQuaternion(Quaternion.Euler(endValue), duration);

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Rotation(target, () => target.localRotation, q => target.localRotation = q, endValue, duration);

        /// <summary>
        /// The position is written directly, while DOTween's Rigidbody DOMove moves the body
        /// through MovePosition.
        /// </summary>
        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var start = target.fillAmount;
                return t => target.fillAmount = start + (endValue - start) * t;
            });

        /// <summary>Kills the tweens of this component.</summary>
        public static void DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
