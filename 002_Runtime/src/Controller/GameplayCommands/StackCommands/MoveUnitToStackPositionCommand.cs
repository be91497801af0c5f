/*
 * Sends a unit running to the world transform that matches its current stack slot.
 */
using Runtime.Data.ValueObject;
using Runtime.Model;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.StackCommands
{
    public class MoveUnitToStackPositionCommand : MVCCommand<UnitVo>
    {
        [Inject] private IUnitStackModel unitStackModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IGameModel gameModel { get; set; }

        public override void Execute(UnitVo unitVo)
        {
            // GetUnitMoveProvider is used without a Try check, and CurrentPseudoStackSlot is read
            // directly. The unit must therefore already have been added to the stack. Its in-stack
            // index selects the target transform, so index 2 picks the third entry of
            // StackTransformList.
            var unitMoveProvider = runtimeHqModel.GetUnitMoveProvider(unitVo.reference);

            int inStackIndex = unitMoveProvider.CurrentPseudoStackSlot.InStackIndex;
            var stackTransform = gameModel.StackTransformList[inStackIndex];

            unitMoveProvider.RunToStackPosition(stackTransform);
        }
    }
}
