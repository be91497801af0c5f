using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Command with injected dependencies and an empty Execute, so running it has no effect.
    /// </summary>
    public class SpawnLifeSaverUnitsCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [Inject] private Data.ValueObject.HqBuildingVo updatedBuilding { get; set; }
        [Inject] private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
        [Inject] private Signals.GameplaySignals gameplaySignals { get; set; }
        [Inject] private Model.Unit.IRuntimeUnitModel unitModel { get; set; }
        
        /// <summary>
        /// Never reads the injected building, models or signals.
        /// </summary>
        public override void Execute()
        {
            
        }
    }
}
