using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Unit;
using Runtime.Views.Screens;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    /// <summary>
    /// StrangeIoC creates this command and sets each [Inject] property before calling Execute.
    /// </summary>
    public class IndicateLocationCommand : MVCCommand
    {
        /// <summary>
        /// A signal-bound command receives the signal's payload by type, so only one binding of
        /// this args type may exist.
        /// </summary>
        [Inject] private LocationIndicatorScreensView.IndicateLocationArgs args { get; set; }
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
          
        }
    }
}
