using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Model.Mechanics
{
    /// <summary>
    /// Moves one unit to the stack slot it was given.
    /// </summary>
    public class UnitMoveProvider
    {
        public readonly BaseUnitMono unit;
        public PseudoStackSlot CurrentPseudoStackSlot;
        public readonly PlayerStackTrigger PlayerStackTrigger = new PlayerStackTrigger();

        public UnitMoveProvider(BaseUnitMono unit) => this.unit = unit;

        public void RunToStackPosition(Transform stackTransform)
        {
            if (unit is CombatUnit { agent: not null } combatUnit) combatUnit.agent.SetDestination(stackTransform.position);
            else unit.transform.position = stackTransform.position;
        }
    }

    /// <summary>
    /// A place in the stack, by its index.
    /// </summary>
    public class PseudoStackSlot
    {
        public int InStackIndex;
    }

    /// <summary>
    /// The trigger a stacked unit answers with, set to the unit's slot.
    /// </summary>
    public class PlayerStackTrigger
    {
        public PseudoStackSlot slot;

        public void Init(PseudoStackSlot pseudoStackSlot) => slot = pseudoStackSlot;
    }
}
