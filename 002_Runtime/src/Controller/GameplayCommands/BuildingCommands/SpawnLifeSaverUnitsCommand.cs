/*
 * Spawns one life saver unit at the unlocked medic tent. It checks the updated building and the
 * existing units, then clones the life saver template from the entity data. It copies the tent's
 * cached position and scale onto the clone, registers it with the unit model and announces it
 * through two signals.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Once the medic tent is unlocked, spawns its life saver at the tent.
    /// </summary>
    public class SpawnLifeSaverUnitsCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [Inject] private Data.ValueObject.HqBuildingVo updatedBuilding { get; set; }
        [Inject] private Model.Unit.IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private Model.EntityData.IEntityDataModel entityDataModel { get; set; }
        [Inject] private Signals.GameplaySignals gameplaySignals { get; set; }
        [Inject] private Model.Unit.IRuntimeUnitModel unitModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        
        public override void Execute()
        {
            // Any other building, or a medic tent that is still locked, ends the command without
            // spawning.
            if (updatedBuilding.buildingType != BuildingType.MEDIC_TENT || !updatedBuilding.IsUnlocked) return;
            // At most one life saver exists at a time: if any registered unit already has that
            // type, nothing is spawned.
            if (runtimeUnitModel.AllUnits.Exists(unit => unit.unitType == UnitType.LIFE_SAVER)) return;
            // Cloning leaves the template held by the entity data model unchanged; the cast
            // expects the data under this key to be a UnitVo.
            var lifeSaver = ((UnitVo)entityDataModel.GetDataFor(PoolKey.Solider_LifeSaver_F)).CloneNewInstance();
            lifeSaver.poolKey = PoolKey.Solider_LifeSaver_F;
            lifeSaver.cachedPosition = updatedBuilding.cachedPosition;
            lifeSaver.cachedScale = updatedBuilding.cachedScale;
            // The unit is added to the model before either signal is dispatched, so handlers that
            // read the unit model already find it there.
            unitModel.AddUnit(lifeSaver);
            modelSignals.OnUnitAdded.Dispatch(lifeSaver);
            gameplaySignals.OnLifeSaverSpawned.Dispatch(lifeSaver);
        }
    }
}
