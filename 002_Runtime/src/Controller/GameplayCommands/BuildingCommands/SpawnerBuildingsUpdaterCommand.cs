/*
 * Runs every frame so that tents and the tank hangar feed units into their stacking buildings.
 * Each update collects the spawner buildings from the headquarters model and looks up any missing
 * soldier or tank stacking building. It also counts down one cooldown that all spawners share.
 * When the cooldown runs out, each active spawner whose stack still has room dispatches a spawn
 * signal, and the cooldown restarts at a length set by the unit type. Combat start resets the
 * cooldown, and combat end looks the stacking buildings up again.
 */
using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Entity.Buildings;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
   /// <summary>
   /// Each frame an active tent whose stacking building has room spawns a unit and restarts a
   /// shared cooldown.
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
        
        /// <summary>
        /// Rebuilt from the headquarters model on every update, so spawners that are added or
        /// removed are seen on the next frame.
        /// </summary>
        private Entity.Buildings.SpawnerHqBuildingMono[] _allSpawnerBuildings;
        private Entity.Buildings.UnitStackingHqBuildingMono _soldierStackHqBuilding;
        private Entity.Buildings.UnitStackingHqBuildingMono _tankStackHqBuilding;
        /// <summary>
        /// Seconds left before spawning is allowed again; because all spawners share it, a spawn
        /// from any building delays the others.
        /// </summary>
        private float _spawnCooldown;
        
        #endregion
        
        #region Update Method

        protected override void OnUpdate()
        {
            // Buildings without an entity, or whose entity is not a SpawnerHqBuildingMono, become
            // null in the as cast and are then filtered out.
            _allSpawnerBuildings = runtimeHqModel.AllHqBuildings.Where(vo => IsBuildingTypeAnyOfTheTents(vo.buildingType)).Select(vo=> vo.Mono as Entity.Buildings.SpawnerHqBuildingMono).Where(mono=> mono!=null).ToArray();

            if (_allSpawnerBuildings.Length==0)
                return;

            // The stacking buildings are looked up until they are there, so tents fill them before
            // the first combat too.
            if (_soldierStackHqBuilding == null || _tankStackHqBuilding == null) OnCombatDone(false);

            _spawnCooldown -= Time.deltaTime;

            // Example: right after combat starts the cooldown is 1.5, so at 60 frames per second
            // about 90 frames pass before the first spawn.
            if (_spawnCooldown>0)
                return;

            // The cooldown is not checked again inside the loop, so several eligible spawners can
            // dispatch in the same frame; the cooldown ends at the value set by the last one that
            // dispatched.
            for (int i = 0; i < _allSpawnerBuildings.Length; i++)
            {
                var spawnerBuilding = _allSpawnerBuildings[i];
                var buildingVo = spawnerBuilding.spawnerBuildingVo;
                
                if (spawnerBuilding.BuildingState!=BuildingActivenessType.Active)
                    continue;

                // Spawners whose unit type is neither foot soldier nor tank match no branch and
                // never spawn here.
                if (buildingVo is HqBuildingVo { UnitType: UnitType.FOOT_SOLIDER })
                {
                    // Stays null while there is no soldier stack, and no soldier tent spawns then.
                    if (_soldierStackHqBuilding != null && !_soldierStackHqBuilding.IsFull(10))
                    {
                        gameplaySignals.SpawnerBuildingSpawn.Dispatch(spawnerBuilding);
                        _spawnCooldown = 1.5f;
                    }
                }
                else if (buildingVo is HqBuildingVo { UnitType: UnitType.TANK })
                {
                    if (_tankStackHqBuilding != null && !_tankStackHqBuilding.IsFull(3))
                    {
                        gameplaySignals.SpawnerBuildingSpawn.Dispatch(spawnerBuilding);
                        // A tank spawn restarts the shared cooldown at 5 seconds, which also holds
                        // back the soldier spawners for that time.
                        _spawnCooldown = 5f;
                    }
                }
            }
        }
        #endregion
        
        #region Type Checkers
        
        private bool IsBuildingTypeAnyOfTheTents(BuildingType buildingType)
        {
            // MEDIC_TENT and TANK_HANGAR are included as well; the update loop decides by UnitType
            // whether each one actually spawns.
            return buildingType is BuildingType.TENT or BuildingType.TENT_2 or BuildingType.TENT_3 or BuildingType.TENT_4 || buildingType == BuildingType.TANK_HANGAR || buildingType == BuildingType.MEDIC_TENT;
        }

        #endregion
        
        #region Subscriptions
        /// <summary>
        /// Both handlers are attached here and detached in OnRemove with the same method groups.
        /// </summary>
        protected override void OnInit()
        {
            gameplaySignals.OnCombatStarted.AddListener(OnCombatStarted);
            gameplaySignals.OnCombatDone.AddListener(OnCombatDone);
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnCombatStarted.RemoveListener(OnCombatStarted);
            gameplaySignals.OnCombatDone.RemoveListener(OnCombatDone);
        }
        #endregion

        #region Signal Listeners

        /// <summary>
        /// The bool argument is ignored, so the update loop can also call this directly with false.
        /// </summary>
        private void OnCombatDone(bool _)
        {
            // Takes the first stacking building of each unit type; the as cast yields null while
            // it has no entity.
            _soldierStackHqBuilding = runtimeHqModel.AllHqBuildings.FirstOrDefault(vo => vo is Data.ValueObject.Wrapper.UnitStackBuildingVo { UnitType: UnitType.FOOT_SOLIDER })?.Mono as UnitStackingHqBuildingMono;
            _tankStackHqBuilding = runtimeHqModel.AllHqBuildings.FirstOrDefault(vo => vo is Data.ValueObject.Wrapper.UnitStackBuildingVo { UnitType: UnitType.TANK })?.Mono as UnitStackingHqBuildingMono;
        }

        private void OnCombatStarted()
        {
            // Every combat start sets a fresh 1.5 second delay before the first spawn, replacing
            // whatever cooldown was left.
            _spawnCooldown = 1.5f;
        }
        
        #endregion
    } 
}
