/*
 * Ties drop boxes to the currency-holder buildings in the runtime building model. On init, it
 * gates the base updater on the game scene being loaded. It then forwards SpawnDropBoxAt signals
 * to SpawnDropBoxFunction and spawns one box for each such building beside the player. OnUpdate
 * does nothing. On removal, it stops listening and clears each building's time-related data.
 */
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Abstract.Controller;
using Runtime.Factory;
using Runtime.Data.ValueObject;
using Runtime.Entity.Units;
using Runtime.Model.Level;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Runtime.Behaviours.Collectables.DropBox;
using Runtime.Controller.GameplayCommands.SpecialEventCommands;

namespace Runtime.Controller.GameplayCommands
{
    public class DropBoxUpdaterCommand : BaseUpdaterCommand
    {
        [Inject] private IMVCFunctionBinder mvcFunctionBinder { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelData { get; set; }

        /// <summary>
        /// Holds the currency-holder buildings in model order. A building's list index is the
        /// buildingIndex passed to its box.
        /// </summary>
        private List<CurrencyHolderBuildingVo> _dropBoxVos;
        private BaseUnitMono _playerSoldier;

        /// <summary>
        /// Spawns count boxes at the player's position, each bound to the first building's Money
        /// with index 0. It needs _dropBoxVos to be non-empty and _playerSoldier to be set, which
        /// FindAlreadyPresentDropBoxes does.
        /// </summary>
        private void SpawnDropBox(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var box = BoxFactory.Spawn(_playerSoldier.transform.position, Quaternion.identity,
                    null);
                box.Init(mvcFunctionBinder, _dropBoxVos[0].Money, runtimeBuildingModel, 0);
            }
        }

        private void FindAlreadyPresentDropBoxes()
        {
            // Keeps only the entries that are CurrencyHolderBuildingVo, casts them and keeps their
            // order.
            _dropBoxVos = runtimeBuildingModel.AllBuildings
                .Where(vo => vo is CurrencyHolderBuildingVo)
                .Select(vo => vo as CurrencyHolderBuildingVo)
                .ToList();

            // Requires the player's unit to have its entity.
            _playerSoldier = runtimeUnitModel.GetPlayer().reference;

            for (var i = 0; i < _dropBoxVos.Count; i++)
            {
                _dropBoxVos[i].Init();
                // Init and PayAllTax run before the box is created, so the box receives Money as
                // it stands after those calls.
                _dropBoxVos[i].PayAllTax();
                // Every box is placed at the same offset of 2.5 along x and 0.3 along y from the
                // player. With three buildings, three boxes share one spot.
                SpawnDropBoxAt(_playerSoldier.transform.position + new Vector3(2.5f, 0.3f, 0), i);
            }
        }

        private void SpawnDropBoxAt(Vector3 position, int buildingIndex)
        {
            var box = BoxFactory.Spawn(position, Quaternion.identity, null);

            box.Init(mvcFunctionBinder, _dropBoxVos[buildingIndex].Money, runtimeBuildingModel, buildingIndex);
        }

        /// <summary>
        /// A box asked for at a position is made into the buildings, holding count grey dog tags.
        /// </summary>
        private void OnSpawnDropBoxAt(Vector3 position, int count) =>
            mvcFunctionBinder.GetFunction<SpawnDropBoxFunction>().Execute(position, count);

        protected override void OnUpdate()
        {
        }

        protected override void OnInit()
        {
            // The delegate reads IsGameSceneLoaded each time it is called, not once.
            _checkIsTimeToCountDelegate = () => runtimeLevelData.IsGameSceneLoaded;
            gameplaySignals.SpawnDropBoxAt.AddListener(OnSpawnDropBoxAt);
            // The listener is registered before the existing boxes are spawned.
            FindAlreadyPresentDropBoxes();
        }

        protected override void OnRemove()
        {
            gameplaySignals.SpawnDropBoxAt.RemoveListener(OnSpawnDropBoxAt);
            // _dropBoxVos is assigned only in OnInit, so this loop needs OnInit to have run first.
            foreach (var dropBoxVo in _dropBoxVos)
            {
                dropBoxVo.ClearAllTimeRelatedData();
            }
        }
    }
}
