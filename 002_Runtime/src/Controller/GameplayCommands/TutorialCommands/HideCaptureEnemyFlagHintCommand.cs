/*
 * Closes the capture-enemy-flag hint screen by sending a close signal for it, undoing what
 * ShowCaptureEnemyFlagHintCommand opens.
 */
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Level;
using Runtime.Model.Player;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class HideCaptureEnemyFlagHintCommand : MVCCommand
    {
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        public override void Execute()
        {
            // The screen constant must match the one used to open the hint, or the screen stays
            // open.
            screenSignals.Send(new MVC.Base.Runtime.Impl.Signals.ScreenCloseSignal(Constants.GameScreens.CaptureEnemyFlagHint));
        }
    }
}
