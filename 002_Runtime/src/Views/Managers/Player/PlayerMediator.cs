/*
 * Connects the player's soldier to input, camera, level and currency signals. Joystick,
 * control-permission and camera-pan events go straight to the view. On level initialization it
 * finds the player unit, gives its FootSoldier to the view, and stores its transform and animator
 * in the player model. It also subscribes to the soldier's death and health events and to currency
 * changes, which are passed on as gameplay and model signals. These subscriptions are cleared
 * before every new subscription and again on removal.
 */
using DBSCAN;
using DG.Tweening;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Managers.Player
{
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
        private FootSoldier _playerSoldier;

        private float _lastVibTime;

        private void OnLevelInitialized()
        {
            // Runs first so that handlers on the previous soldier and the currency handlers are
            // detached before new ones attach. Without it, each level initialization would add
            // another copy of the currency handlers.
            RemovePlayerListeners();
            _playerSoldier = runtimeUnitModel.GetPlayer().gameObjectRef.GetComponent<FootSoldier>();
            view.SetPlayerMono(_playerSoldier);
            playerModel.PlayerController.PlayerAttachableStackRoot = _playerSoldier.transform;
            playerModel.PlayerUnitMonoRefs.Animator = _playerSoldier.GetComponentInChildren<Animator>();
            _playerSoldier.OnDead += OnDead;
            _playerSoldier.OnHealthChange += OnHealthChange;
            playerModel.PlayerCurrency.OnCurrencyAdd += OnCurrencyAdd;
            playerModel.PlayerCurrency.OnCurrencySpend += OnCurrencySpend;
        }

        private void RemovePlayerListeners()
        {
            // Skipped when no soldier has been stored yet, or when the stored one has been
            // destroyed, since Unity's bool conversion is false in both cases. Removing currency
            // handlers that are not attached does nothing, so those lines need no guard.
            if (_playerSoldier)
            {
                _playerSoldier.OnDead -= OnDead;
                _playerSoldier.OnHealthChange -= OnHealthChange;
            }

            playerModel.PlayerCurrency.OnCurrencyAdd -= OnCurrencyAdd;
            playerModel.PlayerCurrency.OnCurrencySpend -= OnCurrencySpend;
        }

        private void OnCurrencySpend(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource)
        {
            OnCurrencyChanged(currencyVo, currencyType, currencySource, true);
        }

        private void OnCurrencyAdd(CurrencyVo currencyVo, CurrencyType currencyType, TransformVo transformVo, CurrencySource currencySource)
        {
            OnCurrencyChanged(currencyVo, currencyType, currencySource, false);
        }

        /// <summary>
        /// Adding and spending both end up in one signal, told apart by isSpend. newAmount is read
        /// from currencyVo for the given type. The transformVo from the add event is not passed on.
        /// </summary>
        private void OnCurrencyChanged(CurrencyVo currencyVo, CurrencyType currencyType, CurrencySource currencySource, bool isSpend)
        {
            modelSignals.OnPlayerCurrencyChanged.Dispatch(new ModelSignals.PlayerCurrencyChangeArgs
            {
                currencySource = currencySource, currencyType = currencyType,
                newAmount = currencyVo.GetCurrency(currencyType), isSpend = isSpend
            });
        }

        private void OnDead(BaseEntityMono playerEntity)
        {
            // Sends the player's unit data from the model, not the entity passed in.
            gameplaySignals.OnPlayerDied.Dispatch(runtimeUnitModel.GetPlayer());
        }

        private void OnHealthChange(BaseEntityMono playerEntity)
        {
            // Sends the health of the stored soldier and ignores the argument.
            gameplaySignals.OnPlayerTakeDamage.Dispatch(_playerSoldier.GetHealth());
        }

        public override void OnRegister()
        {
            inputSignals.OnJoystickAxis.AddListener(view.OnJoystickAxis);
            gameplaySignals.SetAllowPlayerControl.AddListener(view.AllowControl);
            cameraSignals.OnPanInOutStarted.AddListener(view.OnPanInOutStarted);
            cameraSignals.OnPanInOutFinished.AddListener(view.OnPanInOutFinished);
            levelSignals.OnLevelInitialized.AddListener(OnLevelInitialized);
        }

        public override void OnRemove()
        {
            inputSignals.OnJoystickAxis.RemoveListener(view.OnJoystickAxis);
            gameplaySignals.SetAllowPlayerControl.RemoveListener(view.AllowControl);
            cameraSignals.OnPanInOutStarted.RemoveListener(view.OnPanInOutStarted);
            cameraSignals.OnPanInOutFinished.RemoveListener(view.OnPanInOutFinished);
            levelSignals.OnLevelInitialized.RemoveListener(OnLevelInitialized);
            // Also needed here because the soldier and currency handlers are added outside
            // OnRegister and would otherwise stay attached.
            RemovePlayerListeners();
        }
    }
}
