using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    internal static class UnitStackPositionExt
    {
        /// <summary>
        /// Sends the unit to its place in the stack building that holds it; a stack id is its
        /// building's id.
        /// </summary>
        public static void MoveToStandPoint(this UnitVo unitVo, IUnitStackModel unitStackModel, IRuntimeHqModel runtimeHqModel)
        {
            var stackId = unitStackModel.FindUnitStack(unitVo);
            var stackMono = stackId == null ? null : runtimeHqModel.GetBuildingById(stackId)?.Mono as UnitStackingHqBuildingMono;
            if (stackMono == null) return;
            var standPoint = stackMono.GetWorldStandPointFor(unitStackModel.FindUnitPositionInStack(unitVo));
            if (unitVo.reference is FootSoldier footSoldier) footSoldier.MoveTo(standPoint);
            else if (unitVo.reference is TankUnit tankUnit) tankUnit.MoveTo(standPoint);
        }
    }
}
