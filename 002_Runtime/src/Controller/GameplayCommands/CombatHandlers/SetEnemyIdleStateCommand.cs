/*
 * Walks all units in the runtime unit model. Each enemy-faction unit whose scene reference is a
 * CombatUnit has autonomous combat switched off and its current target cleared. Player units, and
 * enemy units whose reference is another type or missing, are skipped without change.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    /// <summary>
    /// Puts every enemy unit back to idle: no target and no fighting on its own.
    /// </summary>
    public class SetEnemyIdleStateCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            foreach (var unitVo in runtimeUnitModel.AllUnits)
            {
                if (unitVo.faction != Enums.Faction.Enemy || unitVo.reference is not CombatUnit combatUnit) continue;
                combatUnit.AllowAutonomousCombat(false);
                combatUnit.currentTargetCombatUnit = null;
            }
        }
    }
}
