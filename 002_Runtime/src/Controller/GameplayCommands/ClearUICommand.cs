/*
 * Closes all screens by dispatching the CloseAll screen signal with true.
 */
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;

namespace Runtime.Controller.GameplayCommands
{
    public class ClearUICommand : MVCCommand
    {
        [Inject] private ScreenSignals screenSignals { get; set; }

        public override void Execute()
        {
            screenSignals.CloseAll.Dispatch(true);
        }
    }
}
