using DBSCAN;
using DG.Tweening;
using Runtime.Component.Unit.Firer;
using Runtime.Component.Unit.Movement;
using Runtime.Components.Controller.Unit;
using Runtime.Controllers.Spawn;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity;
using Runtime.Entity.Building;
using Runtime.Entity.Cannon;
using Runtime.Entity.Construction;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Manager.Camera;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Pooling;
using Runtime.Signals;
using Runtime.Signals.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Managers.Player
{
    /// <summary>
    /// Mediator that connects PlayerView to the input, level, gameplay, model and camera signals.
    /// StrangeIoC fills the injected properties before OnRegister runs.
    /// </summary>
    public class PlayerMediator : Mediator
    {
        #region Injects
        [Inject] private PlayerView view { get; set; }
        [Inject] private InputSignals inputSignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        #endregion
        /// <summary>
        /// Stays null until a soldier is assigned, so any code reading it has to cope with null.
        /// </summary>
        private FootSolider _playerSolider;

        /// <summary>
        /// Time of the last vibration, kept so feedback can be spaced out between events.
        /// </summary>
        private float _lastVibTime;

        private void OnLevelInitialized()
        {
        }

        private void OnCurrencySpend(CurrencyVo arg0, CurrencyType arg1, CurrencySource currencySource)
        {
        }

        private void OnCurrencyAdd(CurrencyVo arg0, CurrencyType arg1, TransformVo arg2, CurrencySource arg3)
        {
        }

        private void OnDead(BaseEntityMono arg0)
        {
        }

        private void OnHealthChange(BaseEntityMono arg0)
        {
        }

        /// <summary>
        /// StrangeIoC calls this after injection. Each signal listener added here should be removed
        /// in OnRemove so that destroyed mediators do not keep receiving signals.
        /// </summary>
        public override void OnRegister()
        {
        }

        /// <summary>
        /// StrangeIoC calls this when the view is destroyed. It must undo everything OnRegister
        /// added.
        /// </summary>
        public override void OnRemove()
        {
        }
    }
}
