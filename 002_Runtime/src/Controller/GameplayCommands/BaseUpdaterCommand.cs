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

        public override void Execute()
        {
            // The listener is added before the per-frame callbacks are registered.
            levelSignals.Success.AddListener(OnLevelSuccess);
            // OnUpdate is registered before OnInit, so the provider holds them in that order.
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
            updateProvider.Add(OnInit);
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnRemove()
        {
        }

        /// <summary>
        /// Unregisters every callback this base may have registered; the level success listener
        /// stays attached.
        /// </summary>
        protected void Remove()
        {
            updateProvider.Remove(OnUpdate);
            updateProvider.Remove(OnInit);
            updateProvider.Remove(OnRemove);
        }

        protected virtual void OnLevelSuccess()
        {
        }
    }
}
