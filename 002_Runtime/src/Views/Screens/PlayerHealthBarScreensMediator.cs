using Runtime.Data.ValueObject;
using Runtime.Entity.Mounts;
using Runtime.Game.UIExtentions;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Views.Screens;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Binds the health and morale bar to whichever mount the player is riding, tracking damage
    /// only while one is attached.
    /// </summary>
    public class PlayerHealthBarScreensMediator : Mediator
    {
        [Inject] private PlayerHealthBarScreensView _view { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }

        #region Private Variables
        private UnitVo _playerMountVo;
        #endregion

        #region Mediator

        /// <summary>
        /// Stops damage updates first, then refreshes the bar once more while _playerMountVo is
        /// still set, since OnPlayerTakeDamage returns early on null.
        /// </summary>
        private void OnMountDetached(BaseMount a)
        {
            if (_playerMountVo != null)
            {
                gameplaySignals.PlayerTakeDamage.RemoveListener(OnPlayerTakeDamage);
                OnPlayerTakeDamage(_playerMountVo.Health.Health);
                _playerMountVo = null;
                _view.TickActive(false);
            }
        }

        private void OnMountAttached(BaseMount a)
        {
            var playerMount =
                runtimeUnitModel.GetPower(null, false, vo => vo.AttachData != null && vo.AttachData.CurrentMount != null);
            
            _playerMountVo = playerMount;
            
            if (_playerMountVo != null)
            {
                // Assigns the rider's player number to the mount as its owner.
                _playerMountVo.AttachData.CurrentMount.OwnerPlayerID = _playerMountVo.PlayerNumberID;
                gameplaySignals.PlayerTakeDamage.AddListener(OnPlayerTakeDamage);
                // Draws the bar immediately; the argument is ignored because the handler reads
                // health from _playerMountVo.
                OnPlayerTakeDamage(_playerMountVo.Health.RawHealth);
                _view.TickActive(true);
            }
        }

        #endregion


        #region Base

        public override void OnRegister()
        {
            mountSignals.OnMountAttached.AddListener(OnMountAttached);
            mountSignals.OnMountEntityDetached.AddListener(OnMountDetached);
        }

        private void OnPlayerTakeDamage(int obj)
        {
            if (_playerMountVo == null)
            {
                return;
            }
            // The cast forces floating-point division, so 30 of 120 health gives 0.25 rather than
            // 0.
            _view.UpdateHealthSlider( _playerMountVo.Health.Health / (float)_playerMountVo.Health.MaxHealth);
            _view.UpdateMorale(_playerMountVo.Health.Health);
        }

        

        #endregion

     
        /// <summary>
        /// The damage listener is not removed here, only on detach.
        /// </summary>
        public override void OnRemove()
        {
            mountSignals.OnMountAttached.RemoveListener(OnMountAttached);
            mountSignals.OnMountEntityDetached.RemoveListener(OnMountDetached);
        }
    }
}
