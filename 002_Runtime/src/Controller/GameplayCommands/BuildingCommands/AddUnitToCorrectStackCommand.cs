using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Unit;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class AddUnitToCorrectStackCommand : MVCCommand
    {
        /// <summary>
        /// The injected unit is never used, since Execute has an empty body and changes no stack.
        /// </summary>
        [Inject] private UnitVo unitVo { get; set; }

        public override void Execute()
        {
        }
    }
}
