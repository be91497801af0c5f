/*
 * Adds a unit to the pseudo stack and binds its move provider to the slot the stack model hands
 * back. Units with no move provider in the HQ model are skipped silently.
 */
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.StackCommands
{
    public class AddUnitToStackCommand : MVCCommand<UnitVo>
    {
        [Inject] private IUnitStackModel unitStackModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute(UnitVo unitVo)
        {
            UnitMoveProvider unitMoveProvider;
            if (runtimeHqModel.TryGetUnitMoveProvider(unitVo.reference, out unitMoveProvider))
            {
                PseudoStackSlot requestedPseudoStackSlot;
                // The slot is stored on the provider first and then passed to its stack trigger,
                // so both refer to the same slot.
                unitStackModel.AddUnitToStack(unitMoveProvider, out requestedPseudoStackSlot);
                unitMoveProvider.CurrentPseudoStackSlot = requestedPseudoStackSlot;

                unitMoveProvider.PlayerStackTrigger.Init(requestedPseudoStackSlot);
            }
        }
    }
}
