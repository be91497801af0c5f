/*
 * Builds one unit for the injected spawner building. It reads the spawner data for the building's
 * current level and clones that level's unit template. It then overrides the team, the unit level
 * and, when set, the weapon, and places the unit at the building's transform. It records the spawn
 * time on the building's data, adds the unit to the runtime unit model and announces it through
 * the model and gameplay signals.
 */
using System;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Spawns the unit the tent makes at its level, at the tent, and adds it to the units.
    /// </summary>
    public class SpawnUnitFromSpawnerBuildingCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [Inject] private Entity.Buildings.SpawnerHqBuildingMono spawnerHqBuildingMono { get; set; }
        [Inject] private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
        [Inject] private Signals.GameplaySignals gameplaySignals { get; set; }
        [Inject] private Signals.ModelSignals modelSignals { get; set; }
        public override void Execute()
        {
            var spawnerBuildingVo = spawnerHqBuildingMono.spawnerBuildingVo;
            // Spawner data is picked by building level, so upgrading the building changes which
            // unit key and unit level it produces.
            var spawnerData = spawnerBuildingVo.GetSpawnerData(spawnerBuildingVo.buildingStatsVo.buildingLevel);
            var unitVo = ((UnitVo)entityDataModel.GetDataFor(spawnerData.unitKey)).CloneNewInstance();
            unitVo.poolKey = spawnerData.unitKey;
            unitVo.team = spawnerBuildingVo.team;
            // The level always comes from the spawner data and replaces whatever level the
            // template had.
            unitVo.unitStatsVo.unitLevel = spawnerData.overrideUnitLevel;
            // WeaponType.NONE keeps the template's weapon; any other value replaces it.
            if (spawnerData.overrideWeaponType != WeaponType.NONE) unitVo.weaponType = spawnerData.overrideWeaponType;
            unitVo.cachedPosition = spawnerHqBuildingMono.transform.position;
            unitVo.cachedRotation = spawnerHqBuildingMono.transform.rotation;
            // Time.time counts seconds since startup, so this marks the moment this building last
            // spawned.
            spawnerBuildingVo.lastSpawnTime = Time.time;

            runtimeUnitModel.AddUnit(unitVo);
            modelSignals.OnUnitAdded.Dispatch(unitVo);
            gameplaySignals.OnSpawnerBuildingUnitSpawned.Dispatch(unitVo);
        }
    
    }
}
