using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using Runtime.Model.Headquarters;
using UnityEngine;
using UnityEngine.AI;
using Runtime.View;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Command for moving wounded soldiers to their positions. It takes the unit and HQ runtime
    /// models and the unit stack model.
    /// </summary>
    public class TeleportWoundedSoldiersToCorrectPositionCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        #region Inject properties

        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }
        
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        [Inject]
        private Runtime.Model.Mechanics.IUnitStackModel unitStackModel { get; set; }
        #endregion
        
        /// <summary>
        /// The injected models are set before Execute runs.
        /// </summary>
        public override void Execute()
        {
            // Injured soldiers of the player lie on the medic tent's stretchers, one each: they leave
            // their stack for the tent, which counts them.
            var medicTent = runtimeHqModel.GetBuildingByType(BuildingType.MEDIC_TENT)?.Mono as Entity.Buildings.MedicTentHqBuildingMono;
            if (medicTent == null) return;
            var index = 0;
            medicTent.medicTentVo.woundedSoldierList.Clear();
            foreach (var unitVo in runtimeUnitModel.AllUnits)
            {
                if (index >= medicTent.medicTentVo.maxWoundSoldierCount) break;
                if (unitVo.faction != Faction.Player || !unitVo.markedAsInjured || unitVo.reference == null) continue;
                if (runtimeHqModel.GetBuildingById(unitVo.stackId) is Data.ValueObject.Wrapper.UnitStackBuildingVo stackVo) stackVo.currentCount--;
                unitStackModel.AddUnitStack(unitVo, medicTent.medicTentVo.id);
                medicTent.medicTentVo.woundedSoldierList.Add(unitVo.id);
                unitVo.reference.transform.SetPositionAndRotation(medicTent.GetWoundedSoldierPosition(index), medicTent.GetWoundedSoldierRotation(index));
                (unitVo.reference as Entity.Units.FootSoldier)?.StopMoveTo(true);
                index++;
            }

            medicTent.UpdateWoundedSoldiersText();
        }
    }
}
