using Runtime.Data.ValueObject;
using Runtime.Entity.Mounts;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Views.Screens;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Binds the health bar to the player, and the mount bar to whichever mount the player is
    /// riding, tracking its damage only while one is attached.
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
        private void OnMountDetached(BaseMount baseMount)
        {
            if (_playerMountVo != null)
            {
                gameplaySignals.OnPlayerTakeDamage.RemoveListener(OnPlayerTakeDamage);
                baseMount.OnHealthChange -= OnMountHealthChange;
                OnPlayerTakeDamage(_playerMountVo.unitStatsVo.currentHealth);
                _playerMountVo = null;
                _view.SetMountHealthEnabled(false);
            }
        }

        private void OnMountAttached(BaseMount baseMount)
        {
            _playerMountVo = baseMount.unitVo;
            
            if (_playerMountVo != null)
            {
                gameplaySignals.OnPlayerTakeDamage.AddListener(OnPlayerTakeDamage);
                baseMount.OnHealthChange += OnMountHealthChange;
                _view.SetMaxHealthMount(_playerMountVo.unitStatsVo.maxHealth);
                // Draws the bar immediately; the argument is ignored because the handler reads
                // health from _playerMountVo.
                OnPlayerTakeDamage(_playerMountVo.unitStatsVo.currentHealth);
                _view.SetMountHealthEnabled(true);
            }
        }

        #endregion


        #region Base

        public override void OnRegister()
        {
            mountSignals.OnAttachCurrentPlayerMount.AddListener(OnMountAttached);
            mountSignals.OnDetachCurrentPlayerMount.AddListener(OnMountDetached);
            gameplaySignals.OnPlayerTakeDamage.AddListener(OnPlayerHealthChange);
        }

        /// <summary>
        /// The player's own bar follows the player and shows the health the damage left.
        /// </summary>
        private void OnPlayerHealthChange(int health)
        {
            var player = runtimeUnitModel.GetPlayer();
            _view.SetFollowPlayer(player.gameObjectRef.transform);
            _view.SetMaxHealth(player.unitStatsVo.maxHealth);
            _view.OnPlayerHealthChange(health);
        }

        /// <summary>
        /// The mount bar follows the mount's own health too.
        /// </summary>
        private void OnMountHealthChange(Runtime.Entity.BaseEntityMono mount) => OnPlayerTakeDamage(0);

        private void OnPlayerTakeDamage(int health)
        {
            if (_playerMountVo == null)
            {
                return;
            }
            // The view divides by the max health it was given, so 30 of 120 health fills 0.25.
            _view.SetCurrentHealthMount(_playerMountVo.unitStatsVo.currentHealth);
        }

        

        #endregion

     
        /// <summary>
        /// The damage listener a mount added goes here too, and the mount bar lets go of the mount.
        /// </summary>
        public override void OnRemove()
        {
            mountSignals.OnAttachCurrentPlayerMount.RemoveListener(OnMountAttached);
            mountSignals.OnDetachCurrentPlayerMount.RemoveListener(OnMountDetached);
            gameplaySignals.OnPlayerTakeDamage.RemoveListener(OnPlayerHealthChange);
            gameplaySignals.OnPlayerTakeDamage.RemoveListener(OnPlayerTakeDamage);
            _playerMountVo = null;
        }
    }
}
