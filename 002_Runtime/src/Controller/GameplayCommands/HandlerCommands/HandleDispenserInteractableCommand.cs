/*
 * Pays currency from dispenser buildings to the player while the player stands in them. Entering
 * adds the building's currency holder data to a set and starts the dispenser animation. Each
 * update, at most every 0.1 seconds, every building in the set pays one unit, refreshes its energy
 * slider and reports the interaction. Buildings with nothing left are unregistered and dropped.
 * Leaving removes the building and keeps the animation on only if another building remains.
 */
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using MVC.Base.Runtime.Extensions;
using Runtime.Entity.Stack.Belt;
using Runtime.Static;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using Runtime.Entity.Stack;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleDispenserInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IPlayerModel playerModel { get; set; }
        /// <summary>
        /// As a set it holds each building at most once, so a building pays at most once per tick.
        /// </summary>
        private HashSet<CurrencyHolderBuildingVo> _currentBuildings = new HashSet<CurrencyHolderBuildingVo>();
        private float _lastInteractTime;

        protected override void OnUpdate()
        {
            if (!_currentBuildings.HasAny()) return;
            var time = Time.time;
            // Caps payouts at one round per 0.1 seconds regardless of frame rate. At 60 frames per
            // second, roughly every sixth frame pays.
            if (time - _lastInteractTime < 0.1f) return;
            _lastInteractTime = time;
            int lastIndex = _currentBuildings.Count - 1;
            Vector3 root = playerModel.PlayerController.PlayerAttachableStackRoot.position;
            root.y = TempVariables.DispenserBeltDropTransform.position.y;
            for (var i = lastIndex; i >= 0; i--)
            {
                var building = _currentBuildings.ElementAt(i);
                var breakdownCount = building.BuildingBreakdownList.Count;
                var baseAnimationSpeed = playerModel.PlayerUnitMonoRefs.Speed;
                var animationSpeed =
                    Mathf.Max((-.4f * breakdownCount) + 4.5f, baseAnimationSpeed);
                
                // A building counts as empty when none of its currency entries has a positive
                // amount.
                if (!building.currencyVo.currencies.Exists(item => item.amount > 0))
                {
                    // An empty dispenser is unregistered and dropped from the set, and the rest of
                    // this pass skips it.
                    building.UnregisterController();
                    _currentBuildings.Remove(building);
                    continue;
                }

                var draw =
                    building.PayOneTo(playerModel.PlayerCurrency, new TransformVo(building.gameObjectRef.transform));
                // Each unit actually paid adds one to the analytics manager's AdConversionGold
                // count.
                if (draw)
                {
                    GameAnalyticsManager.Instance.AdConversionGold += 1;
                }

                EnergyLoadingSlider energyLoadingSlider = building.BuildingMonoRefs.ExpandableBuildingMono.EnergyLoadingSlider;

                // Buildings without an energy slider skip the refresh but still pay and report.
                if (energyLoadingSlider != null)
                {
                    energyLoadingSlider.UpdateSlider(building.CurrencyAmount,
                        building.MaxCurrencyAmount);
                }

                // Dispatched for every building that still holds currency on each paying tick,
                // including when PayOneTo returned false.
                playerModel.ModelSignals.OnCurrencyHolderBuildingInteracted.Dispatch(building,breakdownCount);
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is CurrencyHolderBuildingMono { CurrencyHolderBuildingVo: { } currencyHolderBuildingVo })
            {
                _currentBuildings.Remove(currencyHolderBuildingVo);
                // The using-dispenser animation stays on while the player is still inside another one.
                playerModel.PlayerUnitMonoRefs.Animator.SetBool(PlayerAnimationHelpers.IsUsingDispenser, _currentBuildings.HasAny());
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is CurrencyHolderBuildingMono { CurrencyHolderBuildingVo: { } currencyHolderBuildingVo })
            {
                _currentBuildings.Guard(currencyHolderBuildingVo);
                playerModel.PlayerUnitMonoRefs.Animator.SetBool(PlayerAnimationHelpers.IsUsingDispenser, true);
            }
        }
    }
}
