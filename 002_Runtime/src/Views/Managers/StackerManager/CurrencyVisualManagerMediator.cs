/*
 * Connects the currency visual view to game signals and to the building and player models. When
 * the level starts, it collects the player's currency stacker and each building's stacker and
 * hands them to the view. After that, building add and remove signals (regular and HQ alike) keep
 * the view's stacker set current. Gameplay signals for spawning, animating and clearing currency
 * go straight to view methods. Ground removals and spawns are reported back out as gameplay
 * signals.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Entity.CurrencyStacker;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;

namespace Runtime.Views.Managers.StackerManager
{
    public class CurrencyVisualManagerMediator : Mediator
    {
        [Inject] private CurrencyVisualManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        /// <summary>
        /// The player's stacker and the stackers of every building take their currency visuals
        /// from this view's pool.
        /// </summary>
        private void OnLevelStart()
        {
            // HQ buildings are cast up to BuildingVo so both sequences share one element type and
            // can be concatenated.
            var buildings = runtimeHqModel.AllHqBuildings.Cast<BuildingVo>().Concat(runtimeBuildingModel.AllBuildings);
            // The player's stacker goes first, so it comes before all building stackers in the
            // list given to the view.
            var stackers = new List<BaseCurrencyStacker> { playerModel.PlayerCurrency.baseCurrencyStackerRef };
            // GetStacker yields null for any building that holds no currency, so this step can add
            // null entries.
            stackers.AddRange(buildings.Select(GetStacker));
            // The implicit bool check drops the null entries left by buildings without a stacker
            // before the list reaches the view.
            view.Init(stackers.Where(stacker => stacker).ToList());
        }

        /// <summary>
        /// Gives null when the building is not a CurrencyHolderBuildingVo or has no currencyVo;
        /// callers must test the result.
        /// </summary>
        private static BaseCurrencyStacker GetStacker(BuildingVo buildingVo) =>
            (buildingVo as CurrencyHolderBuildingVo)?.currencyVo?.baseCurrencyStackerRef;

        /// <summary>
        /// Handles both OnBuildingAdded and OnHqBuildingAdded; buildings without a stacker are
        /// ignored.
        /// </summary>
        private void OnNewBuildingAdded(BuildingVo buildingVo)
        {
            var stacker = GetStacker(buildingVo);
            if (stacker) view.AddStacker(stacker);
        }

        /// <summary>
        /// Handles both removal signals and mirrors OnNewBuildingAdded.
        /// </summary>
        private void OnBuildingRemoved(BuildingVo buildingVo)
        {
            var stacker = GetStacker(buildingVo);
            if (stacker) view.RemoveStacker(stacker);
        }

        /// <summary>
        /// The view drops the visual first, and only then is the removal announced on
        /// CurrencyRemovedFromGround.
        /// </summary>
        private void RemoveFromGround(StackableCurrency stackableCurrency)
        {
            view.RemoveCurrency(stackableCurrency);
            gameplaySignals.CurrencyRemovedFromGround.Dispatch(stackableCurrency);
        }

        /// <summary>
        /// Relays the view's own C# event onto the CurrencySpawnedToGround signal.
        /// </summary>
        private void OnCurrencySpawnedToGround(StackableCurrency stackableCurrency)
        {
            gameplaySignals.CurrencySpawnedToGround.Dispatch(stackableCurrency);
        }

        public override void OnRegister()
        {
            levelSignals.LevelStart.AddListener(OnLevelStart);
            modelSignals.OnBuildingAdded.AddListener(OnNewBuildingAdded);
            modelSignals.OnBuildingRemoved.AddListener(OnBuildingRemoved);
            modelSignals.OnHqBuildingAdded.AddListener(OnNewBuildingAdded);
            modelSignals.OnHqBuildingRemoved.AddListener(OnBuildingRemoved);
            gameplaySignals.SpawnDeadUnitCurrency.AddListener(view.SpawnDeadUnitCurrency);
            gameplaySignals.SpawnUnitCurrency.AddListener(view.SpawnCurrencyToGround);
            gameplaySignals.DoCurrencyMoveAnimation.AddListener(view.DoCurrencyMoveAnimation);
            gameplaySignals.RemoveCurrency.AddListener(RemoveFromGround);
            gameplaySignals.ClearAllGroundedTags.AddListener(view.ClearAllGroundedTags);
            view.OnCurrencySpawnedToGround += OnCurrencySpawnedToGround;
        }

        /// <summary>
        /// Removes the same delegate from each signal that OnRegister subscribed to, so the
        /// mediator stops receiving signals once it is removed.
        /// </summary>
        public override void OnRemove()
        {
            levelSignals.LevelStart.RemoveListener(OnLevelStart);
            modelSignals.OnBuildingAdded.RemoveListener(OnNewBuildingAdded);
            modelSignals.OnBuildingRemoved.RemoveListener(OnBuildingRemoved);
            modelSignals.OnHqBuildingAdded.RemoveListener(OnNewBuildingAdded);
            modelSignals.OnHqBuildingRemoved.RemoveListener(OnBuildingRemoved);
            gameplaySignals.SpawnDeadUnitCurrency.RemoveListener(view.SpawnDeadUnitCurrency);
            gameplaySignals.SpawnUnitCurrency.RemoveListener(view.SpawnCurrencyToGround);
            gameplaySignals.DoCurrencyMoveAnimation.RemoveListener(view.DoCurrencyMoveAnimation);
            gameplaySignals.RemoveCurrency.RemoveListener(RemoveFromGround);
            gameplaySignals.ClearAllGroundedTags.RemoveListener(view.ClearAllGroundedTags);
            view.OnCurrencySpawnedToGround -= OnCurrencySpawnedToGround;
        }
    }
}
