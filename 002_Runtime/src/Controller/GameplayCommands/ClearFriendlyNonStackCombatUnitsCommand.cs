/*
 * Removes from the runtime unit model each player-faction unit that is not a stack leader and
 * whose stack state is InStackQueue or InKillHole; enemy units, leaders and units in any other
 * state stay.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands
{
    public class ClearFriendlyNonStackCombatUnitsCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel     runtimeUnitModel { get; set; }
        [Inject] private IUnitStackModel       unitStackModel   { get; set; }

        public override void Execute()
        {
            // The matches are collected with ToList first, so every RemoveUnit call happens only
            // after the filter has finished reading AllUnits.
            foreach (var unitVo in runtimeUnitModel.AllUnits.Where(ShouldBeCleared).ToList()) runtimeUnitModel.RemoveUnit(unitVo);
        }

        private bool ShouldBeCleared(UnitVo vo)
        {
            var unit = runtimeUnitModel.FindUnitById(vo.id);
            if (unitStackModel.IsLeader(unit) || unit.faction != Faction.Player) return false;
            var unitState = unitStackModel.GetState(unit);
            switch (unitState)
            {
                case UnitStackStateType.InStackQueue: return true;
                case UnitStackStateType.InLeaderStack: return false;
                case UnitStackStateType.InPursuit: return false;
                case UnitStackStateType.InKillHole: return true;
                case UnitStackStateType.InRetaliationAttack: return false;
                case UnitStackStateType.InResultsToken: return false;
            }

            // A state not listed in the switch keeps the unit.
            return false;
        }
    }
}
