using System;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Command whose Execute is empty; none of its injected spawner building, models or signals are
    /// used.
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
            
        }
    
    }
}
