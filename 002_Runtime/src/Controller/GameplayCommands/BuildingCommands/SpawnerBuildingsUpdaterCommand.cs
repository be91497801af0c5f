using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Entity.Buildings;
using UnityEngine;
using Zenject;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
   /// <summary>
   /// Each frame restarts a shared cooldown when an active tent's stacking building has room.
   /// </summary>
   public class SpawnerBuildingsUpdaterCommand : BaseUpdaterCommand 
    {
        #region Dependencies
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Signals.GameplaySignals gameplaySignals { get; set; }
        [Inject] private Model.Mechanics.IUnitStackModel unitStackModel { get; set; }
        [Inject] private Model.Level.IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        #endregion

        #region Private Variables
        
        private Entity.Buildings.SpawnerHqBuildingMono[] _allSpawnerBuildings;
        private Entity.Buildings.UnitStackingHqBuildingMono _soliderStackHqBuilding;
        private Entity.Buildings.UnitStackingHqBuildingMono _tankStackHqBuilding;
        private float _lastCombatTimeDifference;
        
        #endregion
        
        #region Update Method

        protected override void OnUpdate()
        {
            // Rebuilt every frame, so tents added or removed at headquarters count at once; tents
            // whose Mono is not a SpawnerHqBuildingMono are dropped.
            _allSpawnerBuildings = runtimeHqModel.AllHqBuildings.Where(vo => IsBuildingTypeAnyOfTheTents(vo.BuildingType)).Select(vo=> vo.Mono as Entity.Buildings.SpawnerHqBuildingMono).Where(mono=> mono!=null).ToArray();

            if (_allSpawnerBuildings.Length==0)
                return;

            // The cooldown keeps going below zero while no tent restarts it.
            _lastCombatTimeDifference -= Time.deltaTime;

            if (_lastCombatTimeDifference>0)
                return;

            for (int i = 0; i < _allSpawnerBuildings.Length; i++)
            {
                var spawnerBuilding = _allSpawnerBuildings[i];
                var buildingVo = spawnerBuilding.BuildingVo;
                
                // Only active tents can restart the cooldown.
                if (spawnerBuilding.BuildingState!=BuildingActivenessType.Active)
                    continue;

                // Lifesaver tents pass the tent filter but match neither branch here, so they
                // never restart the cooldown.
                if (buildingVo is HqBuildingVo { UnitType: UnitType.Soldier })
                {
                    // Stays null until the first combat end, so no soldier tent restarts the
                    // cooldown before then.
                    if (_soliderStackHqBuilding != null && !_soliderStackHqBuilding.IsFull(10))
                    {
                        // One shared timer: a later tank tent in this loop overwrites this with 5.
                        _lastCombatTimeDifference = 1.5f;
                    }
                }
                else if (buildingVo is HqBuildingVo { UnitType: UnitType.Tank })
                {
                    if (_tankStackHqBuilding != null && !_tankStackHqBuilding.IsFull(3))
                    {
                        // A tank tent later in the array wins over an earlier soldier tent, giving
                        // 5 seconds.
                        _lastCombatTimeDifference = 5f;
                    }
                }
            }
        }
        #endregion
        
        #region Type Checkers
        
        private bool IsBuildingTypeAnyOfTheTents(BuildingType buildingType)
        {
            return buildingType == BuildingType.SolierTent || buildingType == BuildingType.TankTent || buildingType == BuildingType.Lifesaver;
        }

        #endregion
        
        #region Subscriptions
        protected override void OnInit()
        {
            gameplaySignals.onCombatStarted.AddListener(OnCombatStarted);
            gameplaySignals.onCombatEnded.AddListener(OnCombatDone);
        }

        protected override void OnRemove()
        {
            gameplaySignals.onCombatStarted.RemoveListener(OnCombatStarted);
            gameplaySignals.onCombatEnded.RemoveListener(OnCombatDone);
        }
        #endregion

        #region Signal Listeners

        private void OnCombatDone(bool obj)
        {
            // Takes the first building with a soldier unit type, which may be a tent; the as cast
            // yields null if it is not a stacking building.
            _soliderStackHqBuilding = runtimeHqModel.AllHqBuildings.FirstOrDefault(vo => vo is { UnitType: UnitType.Soldier })?.Mono as UnitStackingHqBuildingMono;
            _tankStackHqBuilding = runtimeHqModel.AllHqBuildings.FirstOrDefault(vo => vo is { UnitType: UnitType.Tank })?.Mono as UnitStackingHqBuildingMono;
        }

        private void OnCombatStarted()
        {
            // Each combat start waits 1.5 seconds before any tent is checked.
            _lastCombatTimeDifference = 1.5f;
        }
        
        #endregion
    } 
}
