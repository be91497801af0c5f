/*
 * Opens the capture-enemy-flag hint screen when executed; HideCaptureEnemyFlagHintCommand closes
 * it.
 */
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Extensions;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class ShowCaptureEnemyFlagHintCommand : MVCCommand
    {
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        public override void Execute()
        {
            // The screen is opened by its constant.
            screenSignals.Open(Constants.GameScreens.CaptureEnemyFlagHint);
        }
    }
}
