/*
 * Command that gets the current GameStatus injected; its Execute takes no steps with it.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;

namespace Runtime.Controller.GameplayCommands
{
    public class SetFriendlyLayerCollisionCommand : MVCCommand
    {
        [Inject] private GameStatus gameStatus { get; set; }

        public override void Execute()
        {
        }
    }
}
