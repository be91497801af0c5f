/*
 * Shows the charge button while the player stands in a charge area and the level still has living
 * enemies. It hides the button whenever an internal screen is open or combat is running. Combat
 * start and done signals set the combat flag. Each update compares the wanted state with the one
 * last shown, so the screen is opened or cleared only when the state changes.
 */
using System.Linq;
using MVC.Base.Runtime.Signals;
using Runtime.Constants;
using Runtime.Data.ValueObject;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Runtime.Static;
using Runtime.Extensions;



namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleChargeAreaInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        /// <summary>
        /// Mirrors what the setter last asked the screen signals for, and is written only through
        /// IsButtonVisible.
        /// </summary>
        private bool _isButtonVisible = false;
        /// <summary>
        /// Set by OnCombatStarted and cleared by OnCombatDone, whatever combat result is passed
        /// with it.
        /// </summary>
        private bool _isInCombat;
        private bool _hasOneUnit;

        protected override void OnInit()
        {
            base.OnInit();
            // Any spawner building's new unit counts.
            gameplaySignals.OnSpawnerBuildingUnitSpawned.AddListener(OnSpawnerBuildingUnitSpawned);
            gameplaySignals.OnCombatStarted.AddListener(OnCombatStart);
            gameplaySignals.OnCombatDone.AddListener(OnCombatDone);
        }

        /// <summary>
        /// Unsubscribes what OnInit subscribed, so spawn events do not reach this command once it
        /// is removed.
        /// </summary>
        protected override void OnRemove()
        {
            base.OnRemove();
            gameplaySignals.OnSpawnerBuildingUnitSpawned.RemoveListener(OnSpawnerBuildingUnitSpawned);
            gameplaySignals.OnCombatStarted.RemoveListener(OnCombatStart);
            gameplaySignals.OnCombatDone.RemoveListener(OnCombatDone);
        }

        /// <summary>
        /// Shows or hides the charge button screen.
        /// </summary>
        private bool IsButtonVisible
        {
            set
            {
                _isButtonVisible = value;
                // Opening and clearing the screen are calls with side effects, so callers check
                // _isButtonVisible first and send each only on a change.
                if (value) screenSignals.Open(GameScreens.ChargeButton);
                else screenSignals.DispatchClearPanel(GameScreens.ChargeButton);
            }
        }

        private void OnSpawnerBuildingUnitSpawned(UnitVo _)
        {
            _hasOneUnit = true;
        }

        private void OnCombatDone(bool _)
        {
            _isInCombat = false;
        }

        private void OnCombatStart()
        {
            _isInCombat = true;
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            // Other interactable types go straight to the base handling without this signal.
            if (interactable.interactableType == InteractableType.CHARGE_AREA)
                gameplaySignals.OnChargeAreaEnter.Dispatch();
            base.OnInteractableEnter(interactable);
        }

        protected override void OnUpdate()
        {
            // Open screens and combat take priority: the button is hidden and the charge check is
            // skipped for the frame.
            if (screenSignals.AnyInternalScreenOpens() || _isInCombat)
            {
                if (_isButtonVisible)
                {
                    
                    IsButtonVisible = false;
                }
                return;
            }
            // True while the player stands in a charge area and the section has enemies left to charge at.
            var canCharge = currentInteractablePlayerIsIn?.interactableType == InteractableType.CHARGE_AREA &&
                                      !runtimeLevelDataModel.runtimeLevelDataVo.allEnemyUnitsAreDead;
            if (!_isButtonVisible && canCharge)
            {
                IsButtonVisible = true;
                return;
            }
            
            // Leaving the area or killing the last enemy hides the button on the next update.
            if (_isButtonVisible && !canCharge)
            {
                IsButtonVisible = false;
                return;
            }
        }
    }
}
