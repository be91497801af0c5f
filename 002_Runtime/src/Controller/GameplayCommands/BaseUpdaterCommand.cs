using JetBrains.Annotations;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Base for commands that hook per-frame callbacks into the update provider and react to a won
    /// level.
    /// </summary>
    public abstract class BaseUpdaterCommand : MVCCommand
    {
        [Inject] protected IUpdateProvider updateProvider { get; [UsedImplicitly] set; }
        [Inject] protected LevelSignals   levelSignals    { get; [UsedImplicitly] set; }
        [Inject] protected IGameModel     gameModel       { get; [UsedImplicitly] set; }

        /// <summary>
        /// Set by a subclass whose timers count only while it returns true.
        /// </summary>
        protected System.Func<bool> _checkIsTimeToCountDelegate;

        /// <summary>
        /// The data the updater was started with.
        /// </summary>
        protected UpdaterData data = new UpdaterData();

        public override void Execute()
        {
            // The listener is added before the per-frame callbacks are registered; a won level and the debug switch
            // both leave the level through the switch.
            levelSignals.ReadyToSwitchNextLevel.AddListener(OnLevelSuccess);
            // OnUpdate is registered, then OnInit runs once, before the first OnUpdate.
            Update();
            Init();
        }

        protected void Update()
        {
            updateProvider.Add(OnUpdate);
        }

        protected virtual void OnUpdate()
        {
        }

        protected void Init()
        {
            OnInit();
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnRemove()
        {
        }

        /// <summary>
        /// Unregisters every callback this base registered, the level switch listener too, and
        /// runs OnRemove.
        /// </summary>
        protected void Remove()
        {
            updateProvider.Remove(OnUpdate);
            levelSignals.ReadyToSwitchNextLevel.RemoveListener(OnLevelSuccess);
            OnRemove();
        }

        private readonly System.Collections.Generic.Dictionary<System.Delegate, System.Delegate> _coolDowns =
            new System.Collections.Generic.Dictionary<System.Delegate, System.Delegate>();

        /// <summary>
        /// Wraps a handler so it runs at most once a frame; the same handler always gives the same
        /// wrapper, so it can be removed again.
        /// </summary>
        protected System.Action<T> CoolDown<T>(System.Action<T> handler)
        {
            if (_coolDowns.TryGetValue(handler, out var wrapper)) return (System.Action<T>)wrapper;
            var lastFrame = -1;
            System.Action<T> coolDown = value =>
            {
                if (lastFrame == UnityEngine.Time.frameCount) return;
                lastFrame = UnityEngine.Time.frameCount;
                handler(value);
            };
            _coolDowns[handler] = coolDown;
            return coolDown;
        }

        protected System.Action CoolDown(System.Action handler)
        {
            if (_coolDowns.TryGetValue(handler, out var wrapper)) return (System.Action)wrapper;
            System.Action<bool> coolDown = CoolDown<bool>(_ => handler());
            System.Action unwrapped = () => coolDown(true);
            _coolDowns[handler] = unwrapped;
            return unwrapped;
        }

        /// <summary>
        /// Runs the routine on the update provider.
        /// </summary>
        protected UnityEngine.Coroutine StartCoroutine(System.Collections.IEnumerator routine) => updateProvider.StartCoroutine(routine);

        protected static T FindObjectOfType<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        protected virtual void OnLevelSuccess()
        {
            Remove();
        }
    }
}
